/*
 * Checks SnippetGroup in two ways: in memory, through its change events and its two-way link with
 * Snippet; and through LINQ to SQL, by saving, reloading, updating and rejecting rows. Each
 * database test builds its own Stubs.SqlServer, so tests share no data. Each reads back through a
 * second DataContext, so results come from the database rather than from objects the first context
 * tracks.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Linq;
using Squid.Data.Entity;
using Xunit;

namespace Squid.Data.Tests
{
	public class SnippetGroupTests
	{
		[Fact]
		public void ReportsOnlyAChangedValue()
		{
			var group = new SnippetGroup { SnippetGroupTitle = "Work" };
			var events = new List<string>();
			group.PropertyChanging += (sender, e) => events.Add("changing");
			group.PropertyChanged += (sender, e) => events.Add(e.PropertyName);
			group.SnippetGroupTitle = "Home";
			// Setting the same value again must raise neither event, so only one changing/changed
			// pair is recorded.
			group.SnippetGroupTitle = "Home";
			Assert.Equal(new[] { "changing", "SnippetGroupTitle" }, events);
		}

		[Fact]
		public void KeepsSnippetsLinkedBothWays()
		{
			var group = new SnippetGroup();
			var added = new Snippet();
			group.Snippets.Add(added);
			Assert.Same(group, added.SnippetGroup);
			group.Snippets.Remove(added);
			Assert.Null(added.SnippetGroup);
			var joined = new Snippet { SnippetGroup = group };
			Assert.Equal(new[] { joined }, group.Snippets);
			var replacement = new Snippet();
			group.Snippets = new EntitySet<Snippet> { replacement };
			Assert.Null(joined.SnippetGroup);
			Assert.Same(group, replacement.SnippetGroup);
			Assert.Equal(new[] { replacement }, group.Snippets);
		}

		[Fact]
		public void SavesAGroupWithItsSnippetsAndLoadsItBack()
		{
			var server = new Stubs.SqlServer();
			var group = new SnippetGroup { SnippetGroupTitle = "Work", SnippetGroupCreationDate = DateTime.Today, Snippets = { new Snippet(), new Snippet() } };
			var db = new DataContext(server);
			db.GetTable<SnippetGroup>().InsertOnSubmit(group);
			db.SubmitChanges();
			// The database starts empty, so the group gets identity 1 and its snippets 1 and 2,
			// and both snippets pick up the group's new key.
			Assert.Equal(1, group.SnippetGroupId);
			Assert.Equal(new[] { 1, 2 }, group.Snippets.Select(snippet => snippet.SnippetId));
			Assert.All(group.Snippets, snippet => Assert.Equal(1, snippet.SnippetGroupId));
			var loaded = new DataContext(server).GetTable<SnippetGroup>().Single();
			Assert.Equal("Work", loaded.SnippetGroupTitle);
			Assert.Equal(DateTime.Today, loaded.SnippetGroupCreationDate);
			Assert.Equal(2, loaded.Snippets.Count);
		}

		[Fact]
		public void WritesBackOnlyAChangedTitle()
		{
			var server = new Stubs.SqlServer();
			var db = new DataContext(server);
			db.GetTable<SnippetGroup>().InsertOnSubmit(new SnippetGroup { SnippetGroupTitle = "Work" });
			db.SubmitChanges();
			// Log captures the SQL this context sends, so the absence of UPDATE shows that an
			// unchanged title is not written back.
			db = new DataContext(server) { Log = new StringWriter() };
			var group = db.GetTable<SnippetGroup>().Single();
			group.SnippetGroupTitle = "Work";
			db.SubmitChanges();
			Assert.DoesNotContain("UPDATE", db.Log.ToString());
			group.SnippetGroupTitle = "Home";
			db.SubmitChanges();
			Assert.Equal("Home", new DataContext(server).GetTable<SnippetGroup>().Single().SnippetGroupTitle);
		}

		[Fact]
		public void RefusesAGroupWithoutATitle()
		{
			var server = new Stubs.SqlServer();
			var db = new DataContext(server);
			db.GetTable<SnippetGroup>().InsertOnSubmit(new SnippetGroup());
			// The insert is expected to fail, and the empty table afterwards shows that no row was
			// left behind.
			Assert.ThrowsAny<Exception>(() => db.SubmitChanges());
			Assert.Empty(new DataContext(server).GetTable<SnippetGroup>());
		}
	}
}
