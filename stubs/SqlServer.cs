// Stand-in for SQL Server: an in-memory SQLite database with the tables of src/Schema.sql,
// for new DataContext(...).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;
using StackExchange.Profiling.Data;

namespace Stubs
{
	public class SqlServer : ProfiledDbConnection
	{
		public SqlServer() : base(OpenInMemory(), new ScopeIdentityProfiler())
		{
		}

		private static DbConnection OpenInMemory()
		{
			var connection = new SqliteConnection("Data Source=:memory:");
			connection.Open();
			var command = connection.CreateCommand();
			command.CommandText = "ATTACH ':memory:' AS dbo;" + File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")).Replace("int NOT NULL IDENTITY", "INTEGER NOT NULL");
			command.ExecuteNonQuery();
			return connection;
		}

		private class ScopeIdentityProfiler : IDbProfiler
		{
			public bool IsActive { get { return true; } }

			public void ExecuteStart(IDbCommand profiledDbCommand, SqlExecuteType executeType)
			{
				// Uses SQLite's last_insert_rowid(), the connection's latest inserted row, where
				// SQL Server's SCOPE_IDENTITY() keeps to the current scope.
				profiledDbCommand.CommandText = profiledDbCommand.CommandText.Replace("SELECT CONVERT(Int,SCOPE_IDENTITY())", ";SELECT last_insert_rowid()");
			}
			public void ExecuteFinish(IDbCommand profiledDbCommand, SqlExecuteType executeType, DbDataReader reader) { }
			public void ReaderFinish(IDataReader reader) { }
			public void OnError(IDbCommand profiledDbCommand, SqlExecuteType executeType, Exception exception) { }
		}
	}
}
