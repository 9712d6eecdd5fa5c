using System;
using System.Data.SqlClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.People {
    /// <summary>
    /// A MS Sql Command Class for finding the Person(s) record related to
    /// an MivoTor UserProfile record.
    /// </summary>
    public class FindPersonByUser : BaseCoreCommand {
        /// <summary>
        /// The Unique Identifier of a UserProfile record in the database.
        /// </summary>
        protected int UserID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Repository">
        /// An MIVOTOR Database Repository instance.
        /// </param>
        /// <param name="UserID">
        /// The Unique Identifier of a UserProfile record in the database.
        /// </param>
        public FindPersonByUser(ICoreRepository Repository, int UserID) {
            this.Repository = Repository;
            this.UserID = UserID;
        }

        /// <summary>
        /// Retrieves the parameters for the MS Sql Command.
        /// </summary>
        /// <returns>
        /// An Array of SQLParameter instances for the Command.
        /// </returns>
        public override SqlParameter[] getParamters() {
            // This is the UserProfile's ID, not a PersonID. The query reaches Person through
            // UserProfile.PersonID.
            return new SqlParameter[] { new SqlParameter("@UserID", UserID) };
        }

        /// <summary>
        /// Retrieves the MS Sql Command text
        /// </summary>
        /// <returns>Command Text.</returns>
        public override string getQuery() {
            // The inner join means a user with no profile, or a profile with no linked Person,
            // returns no row. Only these four columns are read, so other Person fields keep their
            // defaults.
            return @"SELECT 
                        FirstName,
                        LastName,
                        Email,
                        Picture
                    FROM
                        Person p
                    INNER JOIN
                        UserProfile up ON up.PersonID = p.PersonID
                    WHERE
                        up.UserID=@UserID;";
        }

        /// <summary>
        /// Runs the Command and creates a person model with the results, if
        /// any.
        /// </summary>
        /// <returns>
        /// A BrinoTor.Core.Models.Person model with the results of the 
        /// command, if any, or NULL.
        /// </returns>
        public Person Result() {
            Person person = new Person();

            // Only the first row is used even if several Persons are linked. Returns null when
            // none are.
            foreach(int index in results()) {
                person.From(this);

                return person;
            }

            return null;
        }
    }
}
