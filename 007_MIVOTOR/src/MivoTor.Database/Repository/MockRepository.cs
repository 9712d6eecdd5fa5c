/*
 * Stands in for a database in tests by handing out queued results in the order they were added,
 * one per executed command. Each entry names the exact command class expected next and the value
 * to give it. execute removes the entry, checks the class, then passes the value through whichever
 * result interfaces the command implements.
 */
using MivoTor.Database.Command;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MivoTor.Database.Repository
{
    public class MockRepository : IDatabase
    {
        protected List<MockNode> mocks = new List<MockNode>();

        protected class MockNode
        {
            protected Type type;
            protected Object value;
            public MockNode(Type t, Object v)
            {
                type = t;
                value = v;
            }

            public Type getCommandType()
            {
                return type;
            }

            public Object getValue()
            {
                return value;
            }
        }

        public void addMockData<T>(DataTable dt)
        {
            // Only T is checked here; the class of the real command is compared later, in execute.
            if (!typeof(IDatabaseCommand).IsAssignableFrom(typeof(T)))
            {
                throw new Exception("You can only Mock IDatabaseCommands");
            }

            mocks.Add(new MockNode(typeof(T), dt));
        }

        public void addMockData<T>(int number)
        {
            if (!typeof(IDatabaseCommand).IsAssignableFrom(typeof(T)))
            {
                throw new Exception("You can only Mock IDatabaseCommands");
            }

            mocks.Add(new MockNode(typeof(T), number));
        }

        public void execute(IDatabaseCommand adapter)
        {
            if (mocks.Count <= 0)
            {
                throw new Exception("Not enough mock objects");
            }
            // The entry is removed before the type check, so a mismatched command still uses it
            // up.
            MockNode node = mocks[0];
            mocks.RemoveAt(0);

            // This is an exact type match, so a subclass of the queued type is rejected.
            if (adapter.GetType() != node.getCommandType())
            {
                throw new Exception("The Command does not match the expected type");
            }

            // Each cast assumes the right kind of value: an int for INonQuery and IScalar, and a
            // DataTable for IDataTable; otherwise it throws InvalidCastException.
            if (adapter is INonQuery)
            {
                ((INonQuery)adapter).setCount((int)node.getValue());
            }

            if (adapter is IDataTable)
            {
                ((IDataTable)adapter).setData((DataTable)node.getValue());
            }

            if (adapter is IScalar)
            {
                ((IScalar)adapter).setValue((int)node.getValue());
            }
        }

        public  IScope transact(IDatabaseCommand adapter)
        {
            execute(adapter);
            return new MockScope();
        }


    }

    /// <summary>
    /// No transaction stands behind it, so complete and Dispose do nothing.
    /// </summary>
    class MockScope : IScope
    {
        public void complete()
        {
        }

        public void Dispose()
        {
        }
    }
}
