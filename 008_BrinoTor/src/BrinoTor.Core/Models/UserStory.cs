/*
 * Extends Story with a nullable ViewDate and adds no logic.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class UserStory : Story
    {
        public DateTime? ViewDate
        {
            get;
            set;
        }
    }
}
