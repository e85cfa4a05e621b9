/*
 * Tests MyCalendars using the stub calendar types. The first test expects AddUpdateItem to add new
 * items but not one with an empty subject. It also expects AddUpdateItem to update a stored item
 * found by ID: the subject always, the dates only when the flag is true. IsItemExit and SetDelete
 * are checked as well, along with a serialization round trip that keeps every field in order. The
 * second test expects IsDateTimeChange to compare an edit's start and end with the stored item of
 * the same ID, and to return true for an ID that is not stored.
 */
using System;
using System.Windows.Forms.Calendar;
using Xunit;

namespace CommonLibrary.Tests
{
    public class CalendarTests
    {
        static readonly DateTime May5 = new DateTime(2026, 5, 5);

        static CalendarItem Item(MyCalendars bills, string subject, DateTime start, DateTime end)
        {
            return new CalendarItem(bills.Calendar) { Subject = subject, StartDate = start, EndDate = end };
        }

        /// <summary>
        /// The edit shares only the stored item's ID and is built on a separate Calendar, so
        /// MyCalendars must match items by ID, not by reference.
        /// </summary>
        static CalendarItem Edit(CalendarItem stored, string subject, DateTime start, DateTime end)
        {
            return new CalendarItem(new Calendar()) { ID = stored.ID, Subject = subject, StartDate = start, EndDate = end };
        }

        [Fact]
        public void BillCalendarAddsUpdatesDeletesAndRoundTrips()
        {
            var bills = new MyCalendars { Calendar = new Calendar() };
            var rent = Item(bills, "Rent", May5, May5.AddDays(2));
            var power = Item(bills, "Power", May5.AddHours(9), May5.AddHours(10));
            bills.AddUpdateItem(rent, false);
            bills.AddUpdateItem(power, true);
            // An item with an empty subject is expected to be ignored, so the count stays at 2.
            bills.AddUpdateItem(Item(bills, "", May5, May5), true);
            Assert.Equal(2, bills.Count);
            Assert.True(bills.IsItemExit(power));

            // With false, only the subject is copied: start stays May 5 and end stays May 7,
            // although the edit asks for May 6 to May 8.
            bills.AddUpdateItem(Edit(rent, "Rent due", May5.AddDays(1), May5.AddDays(3)), false);
            Assert.Equal("Rent due", bills.GetCalendarItem(rent.ID).Subject);
            Assert.Equal(May5, bills.GetCalendarItem(rent.ID).StartDate);
            // Reading rent itself shows that the stored entry is the original object, updated in
            // place rather than replaced.
            Assert.Equal(May5.AddDays(2), rent.EndDate);
            bills.AddUpdateItem(Edit(rent, "Rent moved", May5.AddDays(1), May5.AddDays(3)), true);
            Assert.Equal(May5.AddDays(1), rent.StartDate);
            Assert.Equal(May5.AddDays(3), rent.EndDate);
            Assert.Equal(2, bills.Count);

            // Looking up an unknown ID must return something IsItemExit rejects, and must not grow
            // the list.
            var unknown = bills.GetCalendarItem(Guid.NewGuid());
            Assert.False(bills.IsItemExit(unknown));
            Assert.Equal(2, bills.Count);

            bills.SetDelete(Edit(power, "", May5, May5));
            Assert.True(power.IsDelete);

            // Items are compared index by index, so the round trip must keep their order and the
            // IsDelete flag of the deleted item.
            var loaded = new MyCalendars();
            loaded.LoadSerialization(bills.GetSerialization());
            Assert.Equal(2, loaded.Count);
            for (int i = 0; i < bills.Count; i++)
            {
                Assert.Equal(bills[i].ID, loaded[i].ID);
                Assert.Equal(bills[i].Subject, loaded[i].Subject);
                Assert.Equal(bills[i].StartDate, loaded[i].StartDate);
                Assert.Equal(bills[i].EndDate, loaded[i].EndDate);
                Assert.Equal(bills[i].IsDelete, loaded[i].IsDelete);
            }
        }

        [Fact]
        public void DateTimeChangeComparesStartWithStartAndEndWithEnd()
        {
            var bills = new MyCalendars();
            var stored = new CalendarItem(new Calendar()) { Subject = "Trip", StartDate = May5, EndDate = May5.AddDays(2) };
            bills.Add(stored);

            // Same dates give false; a later end (May 8), a later start (May 6) or an ID that is
            // not stored each give true.
            Assert.False(bills.IsDateTimeChange(Edit(stored, "Trip", May5, May5.AddDays(2))));
            Assert.True(bills.IsDateTimeChange(Edit(stored, "Trip", May5, May5.AddDays(3))));
            Assert.True(bills.IsDateTimeChange(Edit(stored, "Trip", May5.AddDays(1), May5.AddDays(2))));
            Assert.True(bills.IsDateTimeChange(new CalendarItem(new Calendar()) { StartDate = May5, EndDate = May5.AddDays(2) }));
        }
    }
}
