/*
 * Inserts a ThemesActive row that links a theme to an optional user, department menu and menu, and
 * returns the stored row as a ThemeActive. The constructor keeps the values, and getParamters
 * turns each nullable ID into either its value or DBNull. getQuery places them in the INSERT.
 * Result maps the OUTPUT INSERTED.* row, including the ID column that the insert leaves to the
 * database.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class AddThemeActive : BaseCoreCommand
    {
        protected int ThemeID;
        protected int? UserID;
        protected int? DeptMenuID;
        protected bool DefaultTheme;
        protected int? MenuID;

        public AddThemeActive(ICoreRepository Repository, int ThemeID, int? UserID, int? DeptMenuID, bool DefaultTheme, int? MenuID)
        {
            this.Repository = Repository;
            this.ThemeID = ThemeID;
            this.UserID = UserID;
            this.DeptMenuID = DeptMenuID;
            this.DefaultTheme = DefaultTheme;
            this.MenuID = MenuID;
        }

        public override SqlParameter[] getParamters()
        {
            // Each optional ID becomes SQL NULL when absent. For example, UserID null, DeptMenuID
            // 4 and MenuID null bind NULL, 4 and NULL. CurrentSimpleTheme matches only userID = 0
            // and deptMenuID = 0, so it does not pick up a default row stored with NULL there.
            SqlParameter UserIDParameter = UserID.HasValue ? new SqlParameter("@UserID", UserID.Value) : new SqlParameter("@UserID", System.DBNull.Value);
            SqlParameter DeptMenuIDParameter = DeptMenuID.HasValue ? new SqlParameter("@DeptMenuID", DeptMenuID.Value) : new SqlParameter("@DeptMenuID", System.DBNull.Value);
            SqlParameter MenuIDParameter = MenuID.HasValue ? new SqlParameter("@MenuID", MenuID.Value) : new SqlParameter("@MenuID", System.DBNull.Value);

            return new[]
            {
                new SqlParameter("@ThemeID", ThemeID),
                UserIDParameter,
                DeptMenuIDParameter,
                new SqlParameter("@DefaultTheme", DefaultTheme),
                MenuIDParameter
            };
        }

        public override string getQuery()
        {
            return @"INSERT ThemesActive (ThemeId, UserId, DeptMenuId, DefaultTheme, MenuId) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@ThemeID, @UserID, @DeptMenuID, @DefaultTheme, @MenuID);";
        }

        /// <summary>
        /// Keeps only the first output item. Without one, an unfilled ThemeActive is returned
        /// instead of null.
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
