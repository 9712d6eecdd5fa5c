/*
 * Wraps user bookmark and status commands on a shared repository. Each method runs one command and
 * throws a plain Exception when execute() reports failure, otherwise returning the command's
 * result. Bookmarks are user links of link type 1, and AddUserStatus removes any status
 * FindUserStatus returns before adding the new one.
 */
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Commands.UserLinks;
using BrinoTor.Core.Commands.UserStatuses;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;
using System.Collections.Generic;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(InvocationLogger))]
    public class UserService: IUserService
    {
        protected ICoreRepository Repository;

        public UserService(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public IEnumerable<UserLink> ListUserBookmarks(int UserID)
        {
            // Link type 1 matches the type AddUserBookmark writes.
            ListUserLinksForUserByLinkType cmd = new ListUserLinksForUserByLinkType(Repository, UserID, 1);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to list bookmarks for UserID {0}!.", UserID));
            return cmd.Result();
        }

        public UserLink AddUserBookmark(int? UserID, string LinkDesc, string Link, string LinkTarget)
        {
            // Passes link type 1, four null values and the current local time; a null UserID is
            // passed straight to the command.
            AddUserLink cmd = new AddUserLink(Repository, UserID, LinkDesc, Link, LinkTarget, 1, null, null, null, null, DateTime.Now);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to add Bookmark for UserID {0}!.", UserID));
            return cmd.Result();
        }

        public UserStatus AddUserStatus(int? IconID, int UserID, string Comments, DateTime? Start, DateTime? End)
        {
            // If FindUserStatus fails it throws, which stops the add before anything is removed; a
            // null result means there is nothing to remove.
            UserStatus status = FindUserStatus(UserID);
            if (status != null)
                RemoveUserStatus(status.ID);

            // Runs only after any earlier status has been removed, so a failure here leaves the
            // user with no status.
            AddUserStatus cmd = new AddUserStatus(Repository, IconID, UserID, Comments, Start, End);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to add UserStatus for UserID {0}!.", UserID));
            return cmd.Result();
        }

        public UserStatus ChangeUserStatus(int ID, int? IconID, int UserID, string Comments, DateTime? Start, DateTime? End)
        {
            // Every field is replaced with the given values, so a null IconID, Start or End is
            // passed to the command as null.
            ChangeUserStatus cmd = new ChangeUserStatus(Repository, ID, IconID, UserID, Comments, Start, End);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to change UserStatus for with ID {0}!.", ID));
            return cmd.Result();
        }

        public UserStatus FindUserStatus(int UserID)
        {
            FindUserStatus cmd = new FindUserStatus(Repository, UserID);
            if(!cmd.execute())
                throw new Exception(string.Format("Unable to find UserStatus for UserID {0}!.", UserID));
            return cmd.Result();
        }

        public bool RemoveUserStatus(int ID)
        {
            RemoveUserStatus cmd = new RemoveUserStatus(Repository, ID);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to remove UserStatus with ID {0}!.", ID));
            // After a successful execute(), returns the command's own isSuccess() value.
            return cmd.isSuccess();
        }

    }
}
