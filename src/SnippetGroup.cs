/*
 * Maps the dbo.SnippetGroup table as a LINQ to SQL entity that reports its own edits. Each column
 * setter that receives a different value raises PropertyChanging, stores the value, then raises
 * PropertyChanged with the property name, which is what the DataContext's change tracker listens
 * to. The Snippets association keeps each child Snippet's back-reference to its group in step as
 * Snippets are added to or removed from the set.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;

namespace Squid.Data.Entity
{
	[Table(Name = "dbo.SnippetGroup")]
	public class SnippetGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _SnippetGroupId;
		private string _SnippetGroupTitle;
		private DateTime _SnippetGroupModifiedDate;
		private DateTime _SnippetGroupCreationDate;
		private EntitySet<Snippet> _Snippets;
		private PropertyChangingEventHandler _propertyChanging;
		private PropertyChangedEventHandler _propertyChanged;
		public SnippetGroup()
		{
			// The callbacks run whenever a Snippet is added to or removed from the set, so the
			// collection and each Snippet's SnippetGroup stay consistent.
			_Snippets = new EntitySet<Snippet>(attach_Snippets, detach_Snippets);
		}

		/// <summary>
		/// The database assigns this identity value, and AutoSync.OnInsert reads it back into the
		/// field after an insert is submitted.
		/// </summary>
		[Column(Storage = "_SnippetGroupId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
		public int SnippetGroupId
		{
			get { return _SnippetGroupId; }
			set
			{
				// Assigning an equal value raises no events, so the entity is not marked as
				// changed.
				if (_SnippetGroupId != value)
				{
					// Changing must be raised before the field is overwritten, while the old value
					// is still in place.
					SendPropertyChanging();
					_SnippetGroupId = value;
					SendPropertyChanged("SnippetGroupId");
				}
			}
		}

		[Column(Storage = "_SnippetGroupTitle", DbType = "VarChar(400) NOT NULL", CanBeNull = false)]
		public string SnippetGroupTitle
		{
			get { return _SnippetGroupTitle; }
			set
			{
				if (_SnippetGroupTitle != value)
				{
					SendPropertyChanging();
					_SnippetGroupTitle = value;
					SendPropertyChanged("SnippetGroupTitle");
				}
			}
		}

		[Column(Storage = "_SnippetGroupModifiedDate", DbType = "DateTime NOT NULL")]
		public DateTime SnippetGroupModifiedDate
		{
			get { return _SnippetGroupModifiedDate; }
			set
			{
				if (_SnippetGroupModifiedDate != value)
				{
					SendPropertyChanging();
					_SnippetGroupModifiedDate = value;
					SendPropertyChanged("SnippetGroupModifiedDate");
				}
			}
		}

		[Column(Storage = "_SnippetGroupCreationDate", DbType = "DateTime NOT NULL")]
		public DateTime SnippetGroupCreationDate
		{
			get { return _SnippetGroupCreationDate; }
			set
			{
				if (_SnippetGroupCreationDate != value)
				{
					SendPropertyChanging();
					_SnippetGroupCreationDate = value;
					SendPropertyChanged("SnippetGroupCreationDate");
				}
			}
		}

		[Association(Name = "SnippetGroup_Snippet", Storage = "_Snippets", OtherKey = "SnippetGroupId")]
		public EntitySet<Snippet> Snippets
		{
			get { return _Snippets; }
			// Assign replaces the set's contents rather than the set itself, so the attach and
			// detach callbacks stay wired.
			set { _Snippets.Assign(value); }
		}

		public event PropertyChangingEventHandler PropertyChanging
		{
			// Synchronized locks the instance, so concurrent subscribers cannot lose each other's
			// handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _propertyChanging = (PropertyChangingEventHandler)Delegate.Combine(_propertyChanging, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _propertyChanging = (PropertyChangingEventHandler)Delegate.Remove(_propertyChanging, value); }
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value); }
		}

		protected virtual void SendPropertyChanging()
		{
			if ((_propertyChanging != null))
			{
				_propertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((_propertyChanged != null))
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private void attach_Snippets(Snippet entity)
		{
			// Setting the back-reference alters this group's relationship state, so a changing
			// notice is raised first.
			SendPropertyChanging();
			entity.SnippetGroup = this;
		}

		private void detach_Snippets(Snippet entity)
		{
			SendPropertyChanging();
			entity.SnippetGroup = null;
		}
		/// <summary>
		/// One shared args instance serves every changing notification, avoiding an allocation per
		/// setter call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
