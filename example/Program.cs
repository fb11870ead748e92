/*
 * Saves one group per pair of arguments (title, snippet count) with that many empty snippets in a
 * single SubmitChanges, then prints each stored group's id, title and snippet count.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Squid.Data.Entity;

namespace Example
{
	class Program
	{
		static void Main(string[] args)
		{
			var server = new Stubs.SqlServer();
			var db = new DataContext(server);
			for (int i = 0; i < args.Length; i += 2)
			{
				var group = new SnippetGroup { SnippetGroupTitle = args[i], SnippetGroupCreationDate = DateTime.Now, SnippetGroupModifiedDate = DateTime.Now };
				for (int n = int.Parse(args[i + 1]); n > 0; n--)
				{
					group.Snippets.Add(new Snippet());
				}
				db.GetTable<SnippetGroup>().InsertOnSubmit(group);
			}
			db.SubmitChanges();
			// A fresh DataContext reads the rows back from the database instead of reusing the
			// objects the first context tracks.
			foreach (var group in new DataContext(server).GetTable<SnippetGroup>().ToList())
			{
				Console.WriteLine("{0} {1}: {2} snippets", group.SnippetGroupId, group.SnippetGroupTitle, group.Snippets.Count);
			}
		}
	}
}
