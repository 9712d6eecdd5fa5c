/*
 * A person's name, email and picture; FullName joins the first and last names with one space, so a
 * null LastName leaves a trailing space.
 */
namespace BrinoTor.Core.Models
{
    public class Person
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Picture { get; set; }
        /// <summary>
        /// string.Format writes null arguments as empty text, so first name "A" with a null last
        /// name gives "A ", and two nulls give " ".
        /// </summary>
        public string FullName { get { return string.Format("{0} {1}", FirstName, LastName); } }

        public Person()
        {

        }
    }
}
