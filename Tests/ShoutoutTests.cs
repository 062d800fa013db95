/*
 * These tests drive ShoutoutBLL and the AllShoutout page against shared stored data, so rows from
 * earlier tests remain. Each assertion therefore compares totals taken before and after, not
 * absolute counts. Parallel runs are disabled for the assembly because the tests read the newest
 * row and the total, which concurrent inserts would shift. GetShoutouts is called with 13, a
 * one-based page number and a page size, and reports the total through its out argument.
 */
using System.Collections.Generic;
using System.Linq;
using BLL;
using Model;
using ShoutoutWallTest;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class ShoutoutTests
	{
		/// <summary>
		/// Every row saved here has the same poster, alias and visibility, so tests tell rows apart
		/// only by Description or ID.
		/// </summary>
		static Shoutout Save(string description)
		{
			return ShoutoutBLL.SaveShoutout(new Shoutout { Description = description, PostedByName = "Ann",
				IsVisible = true, ShoutoutToAlias = "bob" });
		}

		[Fact]
		public void SaveInsertsThenUpdatesAndGetByIDReadsBack()
		{
			Shoutout saved = Save("Thanks");
			Assert.NotEqual(0, saved.BaseCommentID);
			// Page 1 of size 1 holds only the newest row, the one just saved.
			List<Shoutout> newest = ShoutoutBLL.GetShoutouts(13, 1, 1, out int itemCount);
			// Taking the ID from the listing makes the next save an update, which must keep the
			// BaseCommentID.
			saved.ID = newest[0].ID;
			saved.Description = "Many thanks";
			saved.IsVisible = false;
			Assert.Equal(newest[0].BaseCommentID, ShoutoutBLL.SaveShoutout(saved).BaseCommentID);
			Shoutout read = ShoutoutBLL.GetShoutoutByID(saved.ID);
			Assert.Equal(new object[] { saved.ID, saved.BaseCommentID, "Many thanks", false, "Ann", "bob" },
				new object[] { read.ID, read.BaseCommentID, read.Description, read.IsVisible, read.PostedByName,
					read.ShoutoutToAlias });
			// An update must leave the total unchanged.
			ShoutoutBLL.GetShoutouts(13, 1, 1, out int afterUpdate);
			Assert.Equal(itemCount, afterUpdate);
		}

		[Fact]
		public void GetShoutoutByIDOfNoShoutoutIsNull()
		{
			Assert.Null(ShoutoutBLL.GetShoutoutByID(-1));
		}

		[Fact]
		public void GetShoutoutsPagesNewestFirstWithTheTotal()
		{
			ShoutoutBLL.GetShoutouts(13, 1, 1, out int before);
			Shoutout first = Save("first"), second = Save("second");
			List<Shoutout> page = ShoutoutBLL.GetShoutouts(13, 1, 2, out int itemCount);
			Assert.Equal(before + 2, itemCount);
			// Newest first: the second save comes before the first.
			Assert.Equal(new[] { second.BaseCommentID, first.BaseCommentID }, page.Select(s => s.BaseCommentID));
			Assert.Equal("first", ShoutoutBLL.GetShoutouts(13, 2, 1, out itemCount)[0].Description);
			// Page itemCount + 1 of size 1 lies past the last row, so it is empty.
			Assert.Empty(ShoutoutBLL.GetShoutouts(13, itemCount + 1, 1, out itemCount));
			Assert.Empty(ShoutoutBLL.GetShoutouts(99, 1, 25, out itemCount));
			Assert.Equal(0, itemCount);
		}

		[Fact]
		public void DeleteShoutoutRemovesIt()
		{
			Save("gone");
			// The ID is taken from the listing, whose first row is the shoutout just saved.
			Shoutout saved = ShoutoutBLL.GetShoutouts(13, 1, 1, out int before)[0];
			ShoutoutBLL.DeleteShoutout(saved.ID);
			Assert.Null(ShoutoutBLL.GetShoutoutByID(saved.ID));
			ShoutoutBLL.GetShoutouts(13, 1, 1, out int after);
			Assert.Equal(before - 1, after);
		}

		[Fact]
		public void WallPageLoadsPagesOfTwentyFiveAndTheTotal()
		{
			// 26 rows ensure the listing fills at least one page of 25 and spills onto a second.
			for (int i = 0; i < 26; i++)
			{
				Save("wall " + i);
			}
			AllShoutout page = new AllShoutout();
			// LoadShoutouts takes an offset and a size, so offsets 0 and 25 must match pages 1 and
			// 2.
			List<Shoutout> first = page.LoadShoutouts(0, 25);
			List<Shoutout> expected = ShoutoutBLL.GetShoutouts(13, 1, 25, out int itemCount);
			Assert.Equal(expected.Select(s => s.ID), first.Select(s => s.ID));
			Assert.Equal(itemCount, page.CountAll());
			Assert.Equal(ShoutoutBLL.GetShoutouts(13, 2, 25, out itemCount).Select(s => s.ID),
				page.LoadShoutouts(25, 25).Select(s => s.ID));
		}
	}
}
