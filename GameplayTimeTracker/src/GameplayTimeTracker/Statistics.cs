/*
 * Keeps per-day gameplay statistics and a list of selected application identifiers. Statistics
 * holds StatisticsForDay entries newest-first: LoadForToday copies today's database row into the
 * today entry, and LoadForOtherDays appends earlier days in descending date order, once, until
 * ClearStatistics resets it. TodayStatistics finds or creates today's entry and caches it,
 * inserting a new one at the front. SelectedApplications stores lowercased names without
 * duplicates behind a read-only view, and GroupComparer orders groups by their localized names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GameplayTimeTracker
{
    class GroupComparer : IComparer<Group>
    {
        public int Compare(Group obj1, Group obj2)
        {
            // Compares the localized strings, not the raw Name values, so the order follows the
            // current localization.
            return String.Compare(ApplicationCore.Instance.Localization.LocalizeString(obj1.Name), ApplicationCore.Instance.Localization.LocalizeString(obj2.Name));
        }
    }

    public class Statistics
	{
		private readonly List<StatisticsForDay> items;
		/// <summary>
		/// Wraps the same list, so callers see later additions but cannot change the list through
		/// it.
		/// </summary>
		private readonly ReadOnlyCollection<StatisticsForDay> itemsReadOnlyCollection;

		private StatisticsForDay todayStatistics;
		private bool loaded;

		public Statistics()
		{
			this.items = new List<StatisticsForDay>();
			this.itemsReadOnlyCollection = new ReadOnlyCollection<StatisticsForDay>(this.items);
		}

		public ReadOnlyCollection<StatisticsForDay> Items
		{
			get { return this.itemsReadOnlyCollection; }
		}

		public StatisticsForDay TodayStatistics
		{
			get
			{
				// The cached entry is reused only while its Date still equals today; after
				// midnight the cache misses and the list is searched again.
				if (todayStatistics != null
				    && todayStatistics.Date == DateTime.Today)
				{
					return todayStatistics;
				}

				foreach (StatisticsForDay statisticsForDay in Items)
				{
					if (statisticsForDay.Date == DateTime.Today)
					{
						this.todayStatistics = statisticsForDay;

						return todayStatistics;
					}
				}

                // No entry exists for today, so one is created and put at index 0, which keeps the
                // list newest-first ahead of the older days LoadForOtherDays appends.
                this.todayStatistics = new StatisticsForDay();
                this.todayStatistics.Date = DateTime.Today;

				if (Items.Count == 0)
				{
					this.items.Add(this.todayStatistics);
				}
				else
				{
					this.items.Insert(0, this.todayStatistics);
				}

				return todayStatistics;
			}
		}

		public void ClearStatistics()
		{
			this.items.Clear();
			// Resetting the cache and the flag makes the next TodayStatistics read create a fresh
			// entry and lets LoadForOtherDays query again.
			this.todayStatistics = null;

			loaded = false;
		}

		public bool LoadForToday()
		{
			// The lambda returns true whether or not a row is found; the result is whatever
			// ExecuteDatabaseQueries returns.
			return MainEntities.ExecuteDatabaseQueries(context =>
			{
				var foundItem = context.Statistics
				    .Where(s => s.Date == DateTime.Today)
                    .FirstOrDefault();

                if (foundItem != null)
				{
                    // The first TodayStatistics read may create and insert today's entry; the
                    // reads after it hit the cache. Runtimes are stored as ticks and counters are
                    // narrowed to int.
                    this.TodayStatistics.RunCount = (int)foundItem.RunCount;
				    this.TodayStatistics.Runtime.Full = new TimeSpan(foundItem.FullRuntime);
                    this.TodayStatistics.Runtime.Interactive = new TimeSpan(foundItem.InteractiveRuntime);
				    this.TodayStatistics.KeyboardKeyPressCount = (int)foundItem.KeyboardKeyPressCount;
				    this.TodayStatistics.MouseButtonClickCount = (int)foundItem.MouseButtonClickCount;
				    this.TodayStatistics.MouseMovementDistance = foundItem.MouseMovementDistance;
				    this.TodayStatistics.MouseWheelRotation = (int)foundItem.MouseWheelRotation;
				    this.TodayStatistics.GameControllerButtonPressCount = (int)foundItem.GameControllerButtonPressCount;
				}
						
				return true;
			});
		}

        public bool LoadForOtherDays()
        {
            // Without this guard a second call would append the older days to the list again.
            if (this.loaded)
            {
                return true;
            }

            bool result = MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Only dates strictly before today are read, so today's row never appears twice;
                // descending order keeps the list newest-first.
                foreach (EFModels.Models.Statistics foundItem in context.Statistics.Where(s => s.Date < DateTime.Today).OrderByDescending(s => s.Date).Select(s => s))
                {
                    StatisticsForDay item = new StatisticsForDay();
                    item.Date = foundItem.Date;
                    item.RunCount = (int)foundItem.RunCount;
                    item.Runtime.Full = new TimeSpan(foundItem.FullRuntime);
                    item.Runtime.Interactive = new TimeSpan(foundItem.InteractiveRuntime);
                    item.KeyboardKeyPressCount = (int)foundItem.KeyboardKeyPressCount;
                    item.MouseButtonClickCount = (int)foundItem.MouseButtonClickCount;
                    item.MouseMovementDistance = foundItem.MouseMovementDistance;
                    item.MouseWheelRotation = (int)foundItem.MouseWheelRotation;
                    item.GameControllerButtonPressCount = (int) foundItem.GameControllerButtonPressCount;

                    this.items.Add(item);
                }

                return true;
            });

            // The flag follows the result, so a failed load can be retried on the next call.
            loaded = result;

            return result;
        }
    }

	public class SelectedApplications
	{
		/// <summary>
		/// Windows executable names and package family names share this one list, all lowercased.
		/// </summary>
		protected readonly List<string> ProtectedItems;
		private readonly ReadOnlyCollection<string> itemsReadOnlyCollection;

		public SelectedApplications()
		{
			this.ProtectedItems = new List<string>();
			this.itemsReadOnlyCollection = new ReadOnlyCollection<string>(this.ProtectedItems);
		}

		public ReadOnlyCollection<string> Items
		{
			get { return itemsReadOnlyCollection; }
		}

		public bool IsWinApiApplicationSelected(string applicationExeName)
		{
            // The argument is lowercased to match how entries are stored, so the lookup ignores
            // case.
            return ProtectedItems.Contains(applicationExeName.ToLower());
		}

        public bool IsUwpApplicationSelected(string packageFamilyName)
        {
            return ProtectedItems.Contains(packageFamilyName.ToLower());
        }

        public virtual void AddWinApiApplication(string applicationExeName)
        {
            // The duplicate check keeps each name at most once, so a single Remove takes it out
            // completely.
            if (!this.ProtectedItems.Contains(applicationExeName.ToLower()))
            {
                this.ProtectedItems.Add(applicationExeName.ToLower());
            }
        }

        public virtual void AddUwpApplication(string packageFamilyName)
        {
            if (!this.ProtectedItems.Contains(packageFamilyName.ToLower()))
            {
                this.ProtectedItems.Add(packageFamilyName.ToLower());
            }
        }

        public virtual void RemoveWinApiApplication(string applicationExeName)
		{
            this.ProtectedItems.Remove(applicationExeName.ToLower());
		}

        public virtual void RemoveUwpApplication(string packageFamilyName)
        {
            this.ProtectedItems.Remove(packageFamilyName.ToLower());
        }

        public void ClearApplications()
		{
			this.ProtectedItems.Clear();
		}
	}
}
