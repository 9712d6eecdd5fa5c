/*
 * Overwrites every column of the ThemesActive row with the given ID, and returns that row as it
 * reads after the update. Values pass from the constructor through getParamters, where absent
 * optional IDs become DBNull, into the SET list in getQuery. Result maps the OUTPUT INSERTED.* row
 * into a ThemeActive.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class ChangeThemeActive : BaseCoreCommand
    {
        protected int ID;
        protected int ThemeID;
        protected int? UserID;
        protected int? DeptMenuID;
        protected bool DefaultTheme;
        protected int? MenuID;

        public ChangeThemeActive(ICoreRepository Repository, int ID, int ThemeID, int? UserID, int? DeptMenuID, bool DefaultTheme, int? MenuID)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.ThemeID = ThemeID;
            this.UserID = UserID;
            this.DeptMenuID = DeptMenuID;
            this.DefaultTheme = DefaultTheme;
            this.MenuID = MenuID;
        }

        public override SqlParameter[] getParamters()
        {
            // Because every column is written, a null UserID, DeptMenuID or MenuID clears the
            // stored value to NULL rather than keeping it. To leave a value as it is, pass its
            // current value.
            SqlParameter UserIDParameter = UserID.HasValue ? new SqlParameter("@UserID", UserID.Value) : new SqlParameter("@UserID", System.DBNull.Value);
            SqlParameter DeptMenuIDParameter = DeptMenuID.HasValue ? new SqlParameter("@DeptMenuID", DeptMenuID.Value) : new SqlParameter("@DeptMenuID", System.DBNull.Value);
            SqlParameter MenuIDParameter = MenuID.HasValue ? new SqlParameter("@MenuID", MenuID.Value) : new SqlParameter("@MenuID", System.DBNull.Value);

            return new[]
            {
                new SqlParameter("@ID", ID),
                new SqlParameter("@ThemeID", ThemeID),
                UserIDParameter,
                DeptMenuIDParameter,
                new SqlParameter("@DefaultTheme", DefaultTheme),
                MenuIDParameter
            };
        }

        public override string getQuery()
        {
            // DefaultTheme is bound from a bool, so it is stored as 1 or 0. Setting it here leaves
            // the DefaultTheme flag of every other row untouched.
            return @"UPDATE ThemesActive 
                    SET 
                        ThemeId = @ThemeID,
                        UserId = @UserID,
                        DeptMenuId = @DeptMenuID,
                        DefaultTheme = @DefaultTheme,
                        MenuId = @MenuID 
                    OUTPUT INSERTED.*                        
                    WHERE 
                        ID = @ID;";
        }

        /// <summary>
        /// If no row has that ID, an unfilled ThemeActive comes back rather than null.
        /// </summary>
        public ThemeActive Result()
        {


            var model = new ThemeActive();


            foreach (int index in this.results())
            {

                model.From(this);

                break;

            }

            return model;

        }
    }
}
