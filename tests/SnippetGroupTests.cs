using System.Collections.Generic;
using System.Data.Linq;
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
	}
}
