/*
 * Turns IC API model arrays into lists of anonymous objects with the field names and shapes used
 * for Stats content, one object per input element in input order. Each method builds a one-element
 * template array only to fix the anonymous element type. It then removes that element so the list
 * starts empty and adds a projected object for every input. The lists are returned as object
 * because their element type has no name. People also derives a user type, location and department
 * from the optional Employee and User parts of a person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MivoTor.DataBridge.Models.IC.API;

namespace MivoTor.DataBridge
{
    public static class StatsContent
    {
        public static object Site(Site[] sites)
        {
            // The template's values are discarded, and only its property names, order and types
            // matter. The object built in the loop must match them exactly, or it is a different
            // anonymous type and Add will not compile.
            var sqlSites = new[]
            {
                new
                {
                    Name = "",
                    ICSiteID = 0
                }
            }.ToList();

            // Removing the placeholder leaves an empty list of the template type. An empty sites
            // array therefore yields an empty list, and a null array throws in the foreach.
            sqlSites.Remove(sqlSites.First());

            foreach (Site site in sites)
            {
                sqlSites.Add(new
                {
                    Name = site.Title,
                    ICSiteID = site.ID
                });
            }

            return sqlSites;
        }

        public static object Application(Application[] applications)
        {
            var sqlApps = new []
            {
                new
                {
                    // Timestamp is typed (DateTime?)null, so application.Timestamp in the loop
                    // must be a nullable DateTime. URL is nested one level, so the output carries
                    // an object with a Url field rather than a bare string.
                    ICSiteID = 0,
                    AppType = "application",
                    URL = new
                    {
                        Url = ""
                    },
                    Title = "",
                    Timestamp = (DateTime?)null,
                    ICApplicationID = 0
                }
            }.ToList();

            sqlApps.Remove(sqlApps.First());

            foreach (Application application in applications)
            {
                sqlApps.Add(new
                {
                    ICSiteID = application.SiteId,
                    AppType = application.AppType,
                    URL = new
                    {
                        Url = application.URL
                    },
                    Title = application.Title,
                    Timestamp = application.Timestamp,
                    ICApplicationID = application.ID
                });
            }

            return sqlApps;
        }

        public static object Item(Item[] items)
        {
            var sqlItems = new []
            {
                new
                {
                    // Context = new[]{""} fixes Context as a string array, which item.Context must
                    // match. The URL object here carries both the address and its context.
                    ICApplicationID = 0,
                    ICItemID = 0,
                    Timestamp = (DateTime?)null,
                    URL = new
                    {
                        Url = "",
                        Context = new []{""}
                    },
                    Title = ""
                }
            }.ToList();

            sqlItems.Remove(sqlItems.First());

            foreach (Models.IC.API.Item item in items)
            {
                sqlItems.Add(new
                {
                    ICApplicationID = item.AppId,
                    ICItemID = item.ID,
                    Timestamp = item.Timestamp,
                    URL = new
                    {
                        Url = item.URL,
                        Context = item.Context
                    },
                    Title = item.Title
                });
            }

            return sqlItems;
        }

        public static object Page(Page[] pages)
        {
            var sqlPages = new []
            {
                new
                {
                    // Pages carry the site id rather than an application id and otherwise mirror
                    // the Item shape.
                    ICSiteId = 0,
                    URL = new
                    {
                        Url = "",
                        Context = new []{""}
                    },
                    Title = "",
                    Timestamp = (DateTime?)null,
                    ICPageID = 0
                }
            }.ToList();

            sqlPages.Remove(sqlPages.First());

            foreach (Page page in pages)
            {
                sqlPages.Add(new
                {
                    ICSiteId = page.SiteId,
                    URL = new
                    {
                        Url = page.URL,
                        Context = page.Context
                    },
                    Title = page.Title,
                    Timestamp = page.Timestamp,
                    ICPageID = page.ID
                });
            }

            return sqlPages;
        }

        public static object Department(Department[] departments)
        {
            var sqlDepartments = new[]
            {
                new
                {
                    // Departments keep their IC id, while Location below keeps only the name, so
                    // locations are identified by name alone.
                    ICDepartmentID = 0,
                    Name = ""
                }
            }.ToList();

            sqlDepartments.Remove(sqlDepartments.First());

            foreach (Department department in departments)
            {
                sqlDepartments.Add(new
                {
                    ICDepartmentID = department.ID,
                    Name = department.Name
                });
            }

            return sqlDepartments;
        }

        public static object Location(Location[] locations)
        {
            var sqlLocations = new[]
            {
                new
                {
                    Name = ""
                }
            }.ToList();

            sqlLocations.Remove(sqlLocations.First());

            foreach (Location location in locations)
            {
                sqlLocations.Add(new
                {
                    Name = location.Name
                });
            }

            return sqlLocations;
        }

        public static object People(Person[] people)
        {
            var sqlPeople = new[]
            {
                new
                {
                    // ICDepartmentID is typed int?, and the 0 is cast only to set that type, so
                    // people without an employee record can carry null. The string fields likewise
                    // accept null.
                    ICPersonID = 0,
                    DisplayName = "",
                    UserType = "",
                    Username = "",
                    Location = "",
                    CreatedDate = "",
                    DisabledDate = "",
                    ICDepartmentID = (int?)0
                }
            }.ToList();

            sqlPeople.Remove(sqlPeople.First());

            foreach (Person person in people)
            {
                // Defaults for a person with neither part: user type "login" and null for every
                // optional field.
                string userType = "login";
                string location = null;
                int? departmentId = null;

                string username = null;
                string disabledDate = null;

                string createdDate = person.CreatedDate;

                // An Employee part makes the type "employee" and supplies the department id. A
                // blank or whitespace location stays null, e.g. a location of "  " gives null
                // while "HQ" is kept.
                if (person.Employee != null)
                {
                    userType = "employee";
                    if (!string.IsNullOrWhiteSpace(person.Employee.Location))
                    {
                        location = person.Employee.Location;
                    }
                    departmentId = person.Employee.DepartmentID;
                }

                // Username and disabled date come only from the User part, independent of
                // Employee, so a person may have both parts, either one or neither.
                if (person.User != null)
                {
                    username = person.User.Username;
                    disabledDate = person.User.DisabledDate;
                }

                sqlPeople.Add(new
                {
                    ICPersonID = person.ID,
                    DisplayName = person.DisplayName,
                    UserType = userType,
                    Username = username,
                    Location = location,
                    CreatedDate = createdDate,
                    DisabledDate = disabledDate,
                    ICDepartmentID = departmentId
                });
            }

            return sqlPeople;
        }
    }
}
