/*
 * Declares per-user bookmark and status operations. AddUserBookmark accepts a nullable UserID, and
 * a status's IconID, Start and End are optional. FindUserStatus looks up by user, while
 * ChangeUserStatus and RemoveUserStatus take the status ID.
 */
namespace BrinoTor.Core
{
    using Models;
    using System;
    using System.Collections.Generic;
    

    public interface IUserService
    {
        UserLink AddUserBookmark(int? UserID, string LinkDesc, string Link, string LinkTarget);
        IEnumerable<UserLink> ListUserBookmarks(int UserID);

        UserStatus AddUserStatus(int? IconID, int UserID, string Comments, DateTime? Start, DateTime? End);
        UserStatus ChangeUserStatus(int ID, int? IconID, int UserID, string Comments, DateTime? Start, DateTime? End);
        UserStatus FindUserStatus(int UserID);
        bool RemoveUserStatus(int ID);
    }
}
