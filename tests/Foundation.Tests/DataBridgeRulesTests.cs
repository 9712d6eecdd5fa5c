/*
 * Unit tests of DataBridge helpers that need no server: reading next and last links from a Link
 * header, building IC site paths with paging queries, and turning Person records into stats rows.
 * The rows' type is not named here, so they are read through reflection.
 */
using System.Collections;
using System.Linq;
using System.Net.Http;
using MivoTor.DataBridge;
using MivoTor.DataBridge.Models.IC.API;
using Xunit;

namespace BackEnd.Tests
{
    public class DataBridgeRulesTests
    {
        [Fact]
        public void LinkHeaderGivesNextAndLastWithoutAngleBrackets()
        {
            var response = new HttpResponseMessage();
            // One header holding two comma-separated links; TryAddWithoutValidation stores the raw
            // text.
            response.Headers.TryAddWithoutValidation("Link", "<http://ic/api/sites?first=51&limit=50>; rel=\"next\", <http://ic/api/sites?first=1&last=120>; rel=\"last\"");
            Assert.Equal("http://ic/api/sites?first=51&limit=50", ResponseHeader.Next(response.Headers));
            Assert.Equal("http://ic/api/sites?first=1&last=120", ResponseHeader.Last(response.Headers));

            var none = new HttpResponseMessage();
            // Without a Link header both lookups give null.
            Assert.Null(ResponseHeader.Next(none.Headers));
            Assert.Null(ResponseHeader.Last(none.Headers));
        }

        [Fact]
        public void EndpointAddsWindowAndBlockQueries()
        {
            var endpoint = new Endpoint(new DataBridgeConfig
            {
                IC = new APIConfig { APIPath = "api" },
                Stats = new APIConfig { APIPath = "stats" }
            });
            // No argument gives the bare path; one adds first with limit 50, e.g. 7 gives
            // first=7&limit=50; two give first and last.
            Assert.Equal("api/sites/", endpoint.ICSite());
            Assert.Equal("api/sites/?first=7&limit=50", endpoint.ICSite(7));
            Assert.Equal("api/sites/?first=7&last=9", endpoint.ICSite(7, 9));
        }

        [Fact]
        public void PeopleRowsTellEmployeesFromLogins()
        {
            // The result is cast to a plain IEnumerable and its rows are read by property name.
            var rows = ((IEnumerable)StatsContent.People(new[]
            {
                new Person { ID = 1, DisplayName = "Ann", Employee = new Employee { DepartmentID = 4, Location = " " }, User = new User { Username = "ann" } },
                new Person { ID = 2, DisplayName = "Bob", User = new User { Username = "bob", DisabledDate = "2020-01-01" } }
            })).Cast<object>().ToList();

            Assert.Equal(2, rows.Count);
            // Ann has an Employee, so she is an employee with its department; her blank Location
            // becomes null.
            Assert.Equal("employee", Read(rows[0], "UserType"));
            Assert.Equal(4, Read(rows[0], "ICDepartmentID"));
            Assert.Null(Read(rows[0], "Location"));
            // Bob has no Employee: a login with no department, and his disabled date is kept as
            // text.
            Assert.Equal("login", Read(rows[1], "UserType"));
            Assert.Null(Read(rows[1], "ICDepartmentID"));
            Assert.Equal("2020-01-01", Read(rows[1], "DisabledDate"));
        }

        private static object Read(object row, string name)
        {
            // GetProperty gives null for an unknown name, so a wrong name throws here.
            return row.GetType().GetProperty(name).GetValue(row);
        }
    }
}
