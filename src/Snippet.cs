/*
 * Maps one dbo.Snippet row for LINQ to SQL, with a database-generated key and a group reference
 * whose setter keeps the group's Snippets collection and the stored group id in step.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Squid.Data.Entity
{
	[Table(Name = "dbo.Snippet")]
	public class Snippet
	{
		private int _SnippetId;
		private int _SnippetGroupId;
		private EntityRef<SnippetGroup> _SnippetGroup;

		/// <summary>
		/// The key is left out of the INSERT and read back into _SnippetId once the insert runs.
		/// </summary>
		[Column(Storage = "_SnippetId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
		public int SnippetId
		{
			get { return _SnippetId; }
			set { _SnippetId = value; }
		}

		[Column(Storage = "_SnippetGroupId", DbType = "Int NOT NULL")]
		public int SnippetGroupId
		{
			get { return _SnippetGroupId; }
			set { _SnippetGroupId = value; }
		}

		[Association(Name = "SnippetGroup_Snippet", Storage = "_SnippetGroup", ThisKey = "SnippetGroupId", IsForeignKey = true)]
		public SnippetGroup SnippetGroup
		{
			get { return _SnippetGroup.Entity; }
			set
			{
				SnippetGroup previousValue = _SnippetGroup.Entity;
				if (previousValue != value)
				{
					// The new group is stored before either collection is touched, so a call back
					// into this setter for the same group stops at the inequality check.
					_SnippetGroup.Entity = value;
					if (previousValue != null)
					{
						previousValue.Snippets.Remove(this);
					}
					if (value != null)
					{
						value.Snippets.Add(this);
						_SnippetGroupId = value.SnippetGroupId;
					}
				}
			}
		}
	}
}
