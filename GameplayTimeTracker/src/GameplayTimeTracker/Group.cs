/*
 * Models a named group of tracked applications, with an icon that is stored in the database and
 * drawn at desktop-scaled sizes. Membership is a private list exposed through a read-only wrapper,
 * so callers see changes live but must go through the add and remove methods. The two scaled icon
 * bitmaps are built lazily from the icon and cached until ResetIcon or Dispose releases them. Save
 * writes the name and icon bytes to the matching database row, inserting one when none matches Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using EFModels.Models;
using Support;

namespace GameplayTimeTracker
{
	public class Group : IDisposable
	{
		private readonly List<Application> applications;
		private readonly ReadOnlyCollection<Application> applicationsReadOnlyCollection;
		private readonly CustomImage icon;
		private bool disposed;
		private System.Drawing.Bitmap scaledIcon16x16;
		private System.Drawing.Bitmap scaledIcon48x48;

		public Group()
		{
			applications = new List<Application>();
			// The wrapper reads through to the list, so it never needs rebuilding after additions
			// or removals.
			applicationsReadOnlyCollection = new ReadOnlyCollection<Application>(applications);
			// GetDefaultIcon is handed over as the fallback drawing callback, which CustomImage
			// calls with the size it needs.
			icon = new CustomImage(96, GetDefaultIcon);
		}

		public ReadOnlyCollection<Application> Applications
		{
			get { return applicationsReadOnlyCollection; }
		}

		public long Id { get; set; }

		public string Name { get; set; }

		public CustomImage Icon
		{
			get { return icon; }
		}

		public Bitmap ScaledIcon16x16
		{
			get
			{
				// Built once and reused; ResetIcon nulls this field so the next read rescales from
				// the current icon.
				if (scaledIcon16x16 == null)
				{
					// The 16-pixel base size is converted to the desktop DPI before scaling.
					int size = Drawing.ScaleToDesktopDpi(16, ApplicationCore.Instance.DesktopDpi);
					scaledIcon16x16 = Drawing.GetScaledImage(Icon.Bitmap, size, size);
				}
				return scaledIcon16x16;
			}
		}

		public Bitmap ScaledIcon48x48
		{
			get
			{
				if (scaledIcon48x48 == null)
				{
					int size = Drawing.ScaleToDesktopDpi(48, ApplicationCore.Instance.DesktopDpi);
					scaledIcon48x48 = Drawing.GetScaledImage(Icon.Bitmap, size, size);
				}
				return scaledIcon48x48;
			}
		}

		public void AddApplication(Application application)
		{
			applications.Add(application);
		}

		public void RemoveApplication(Application application)
		{
			applications.Remove(application);
		}

		public void RemoveApplications()
		{
			// Iterates over a copy so the loop is unaffected if MoveToGroup changes this group's
			// list while it runs.
			foreach (Application application in new List<Application>(this.Applications))
			{
				application.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
			}
		}

		public void ClearApplications()
		{
			applications.Clear();
		}

		public void ResetIcon()
		{
			Icon.Clear();
			if (scaledIcon16x16 != null)
			{
				scaledIcon16x16.Dispose();
				scaledIcon16x16 = null;
			}
			if (scaledIcon48x48 != null)
			{
				scaledIcon48x48.Dispose();
				scaledIcon48x48 = null;
			}
		}

		public bool Save()
		{
			return MainEntities.ExecuteDatabaseQueries(context =>
			{
				// An Id with no matching row, such as a fresh group whose Id is 0, leads to an
				// insert instead of an update.
				EFModels.Models.Groups group = context.Groups.FirstOrDefault(g => g.Id == Id);
				if (group == null)
				{
					group = new EFModels.Models.Groups();
					context.Groups.Add(group);
				}
				group.Name = Name;
				group.Icon = Icon.GetByteArray();
				context.SaveChanges();
				// After SaveChanges the row holds its database-assigned key, which is copied back
				// so later saves update the same row.
				Id = group.Id;
				return true;
			});
		}

		public override string ToString()
		{
			return ApplicationCore.Instance.Localization.LocalizeString(Name);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls a no-op.
			if (disposed)
				return;

			if (disposing)
			{
				if (icon != null)
					icon.Dispose();
				if (scaledIcon16x16 != null)
				{
					scaledIcon16x16.Dispose();
					scaledIcon16x16 = null;
				}
				if (scaledIcon48x48 != null)
				{
					scaledIcon48x48.Dispose();
					scaledIcon48x48 = null;
				}
			}

			disposed = true;
		}

		private Bitmap GetDefaultIcon(int iconSize)
		{
			using (var image = new Bitmap(iconSize, iconSize, PixelFormat.Format32bppArgb))
			using (var graphics = Graphics.FromImage(image))
			{
				graphics.Clear(Color.Gray);
				// Returns a copy because the drawn bitmap is disposed when the using block ends.
				return new Bitmap(image);
			}
		}
	}
}
