/*
 * Tests MockRepository, which is fed results per command type with addMockData and hands them to
 * executed commands in the order queued.
 */
using System;
using System.Data;
using System.Linq;
using IXVONO.Hub.Core.Database.Command.Simple;
using IXVONO.Hub.Core.Database.Repository;
using Xunit;

namespace BackEnd.Tests
{
    public class MockRepositoryTests
    {
        [Fact]
        public void QueuedResultsReachTheCommandsInOrder()
        {
            var table = new DataTable();
            // The row's now and text come from the NOW and a_string columns.
            table.Columns.Add("NOW", typeof(DateTime));
            table.Columns.Add("a_number", typeof(int));
            table.Columns.Add("a_string", typeof(string));
            table.Rows.Add(new DateTime(2020, 5, 1), 1, "this");

            var db = new MockRepository();
            db.addMockData<FindCounter>(3);
            db.addMockData<ListRows>(table);

            var counter = new FindCounter();
            db.execute(counter);
            var rows = new ListRows();
            db.execute(rows);

            Assert.Equal(3, counter.Counter());
            var row = rows.rows().Single();
            Assert.Equal(new DateTime(2020, 5, 1), row.now);
            Assert.Equal("this", row.text);
        }

        [Fact]
        public void WrongCommandTypeOrTooFewMocksThrow()
        {
            var db = new MockRepository();
            // A type that is not a command is refused.
            Assert.Throws<Exception>(() => db.addMockData<string>(1));

            db.addMockData<FindCounter>(1);
            // The queued result is for FindCounter, so another command type throws.
            Assert.Throws<Exception>(() => db.execute(new IncrementCounter()));
            // Throws as well: the one queued result is no longer available to this FindCounter.
            Assert.Throws<Exception>(() => db.execute(new FindCounter()));
        }
    }
}
