/*
 * Plain data holder for one row: a timestamp, a number and a text.
 */
using System;

namespace IXVONO.Hub.Core.Database.Model
{
	public class SampleRow
	{
		public DateTime now { get; set; }

		public int number { get; set; }

		public string text { get; set; }
	}
}
