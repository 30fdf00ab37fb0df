/*
 * Holds the loaded groups plus a separate fallback group with Id 0 that is not part of Items.
 * Lookups that find no match return that fallback group, and application removal covers both the
 * listed groups and the fallback. Load rebuilds the list from the database rows, and RemoveGroup
 * deletes the row before dropping the group from memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EFModels.Models;

namespace GameplayTimeTracker
{
	public class Groups : IDisposable
	{
		private readonly List<Group> items;
		private readonly ReadOnlyCollection<Group> itemsReadOnlyCollection;
		private readonly Group unknownGroup;
		private bool disposed;

		public Groups()
		{
			items = new List<Group>();
			itemsReadOnlyCollection = new ReadOnlyCollection<Group>(items);
			// Id 0 is not listed in Items, so GetGroupById(0) reaches this group only through the
			// fallback return.
			unknownGroup = new Group { Id = 0 };
		}

		public Group UnknownGroup
		{
			get { return unknownGroup; }
		}

		public ReadOnlyCollection<Group> Items
		{
			get { return itemsReadOnlyCollection; }
		}

		public Group GetGroupById(long groupId)
		{
			// Linear scan that returns the first match; with duplicate Ids later groups are never
			// found.
			foreach (var group in this.Items)
			{
				if (group.Id == groupId)
					return group;
			}
			return this.UnknownGroup;
		}

		public void RemoveApplication(Application application)
		{
			foreach (Group group in items)
			{
				group.RemoveApplication(application);
			}
			// The fallback group is outside items, so it needs its own call.
			this.UnknownGroup.RemoveApplication(application);
		}

		public void AddGroup(Group group)
		{
			items.Add(group);
		}

		public void RemoveGroup(Group group)
		{
			if (MainEntities.ExecuteDatabaseQueries(context =>
			{
				// With no row for this Id, nothing is deleted, yet true is returned and the group
				// still leaves the list.
				EFModels.Models.Groups dbGroup = context.Groups.FirstOrDefault(g => g.Id == group.Id);
				if (dbGroup != null)
				{
					context.Groups.Remove(dbGroup);
					context.SaveChanges();
				}
				return true;
			}))
			{
				// Runs only when the database step returns true, keeping the list in step with the
				// stored rows.
				items.Remove(group);
			}
		}

		public void ClearGroups()
		{
			unknownGroup.ClearApplications();
			items.Clear();
		}

		public bool Load()
		{
			// Emptied first so repeated loads do not duplicate groups.
			items.Clear();
			return MainEntities.ExecuteDatabaseQueries(context =>
			{
				foreach (EFModels.Models.Groups dbGroup in context.Groups.Select(g => g))
				{
					var group = new Group();
					group.Id = dbGroup.Id;
					group.Name = dbGroup.Name;
					group.Icon.SetByteArray(dbGroup.Icon);
					items.Add(group);
				}
				return true;
			});
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				foreach (Group group in items)
				{
					group.Dispose();
				}
			}

			disposed = true;
		}
	}
}
