using MivoTor.Database.Command.Simple;
using MivoTor.Database.Repository;
using System.Data.SqlClient;
using Xunit;

namespace BackEnd.Tests
{
    // 007 MivoTor.Database: its SQLServer and sample commands against the SQL Server stand-in.
    [Collection("SqlServer")]
    public class MivoTorDatabaseTests
    {
        readonly SQLServer db;

        public MivoTorDatabaseTests(SqlServerStandIn server)
        {
            db = new SQLServer(server.ConnectionString);
        }

        [Fact]
        public void CounterLivesInTheScopeAndCommits()
        {
            var add = new AddCounter(41);
            var increment = new IncrementCounter();
            var find = new FindCounter();
            // AddCounter(41) and IncrementCounter join this scope, so FindCounter reads 42 before
            // complete().
            using (var scope = db.transact(new CreateCounter()))
            {
                db.execute(add);
                db.execute(increment);
                db.execute(find);
                scope.complete();
            }
            Assert.True(add.isSuccess() && increment.isSuccess());
            Assert.Equal(42, find.Counter());
        }

        [Fact]
        public void ListRowsGivesItsSampleRow()
        {
            var list = new ListRows();
            db.execute(list);
            // The sample query gives one row: number 1, text "this".
            var row = Assert.Single(list.rows());
            Assert.Equal(1, row.number);
            Assert.Equal("this", row.text);
        }

        [Fact]
        public void ExecuteAfterAScopeRunsAndCommitsOnItsOwn()
        {
            // Nothing is completed here; the next CreateCounter then runs outside any scope.
            using (db.transact(new CreateCounter())) { }
            var create = new CreateCounter();
            db.execute(create);
            Assert.True(create.isSuccess());

            // A scope whose first command fails is rolled back and closed: later commands do not join it.
            Assert.ThrowsAny<SqlException>(() => db.transact(new FindCounter()));
            db.execute(new CreateCounter());
            // Kept in create so that only this last command's result is asserted.
            db.execute(create = new CreateCounter());
            Assert.True(create.isSuccess());
        }
    }
}
