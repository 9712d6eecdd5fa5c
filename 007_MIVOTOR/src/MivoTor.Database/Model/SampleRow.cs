/*
 * Plain holder for one row built by ListRows: a timestamp, a number and a text.
 */
using System;

namespace MivoTor.Database.Model
{
    public class SampleRow
    {
        public DateTime now { get; set; }
        public Int32 number { get; set; }
        public String text { get; set; }
      }
}
