/*
 * Exercises the ServiceAppointment business object against the database: each test builds bookings
 * through Booking, adds them, then reads them back by a phone-number filter, by RID or by item
 * code to check stored fields and status changes. The first test takes bookings through duplicate
 * rejection, confirm, cancel, rebooking after a cancel, update, per-item counts and delete. The
 * second books several charge items in one call and checks the success and failure counts. Later
 * asserts read the statuses and row counts that earlier calls left behind, so the order of steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Enterprise.Tests.ShopCore;
using PRINENOR.BizComponents.Biz.Entities.Models;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.Membershop.API;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.Appointments
{
    /// <summary>005 service appointments (va_Service_Appointments): booking, duplicates, confirm, cancel, lists and counts per item.</summary>
    public class ServiceAppointmentTests : ShopTestBase
    {
        /// <summary>A booking as the portal's appointment page fills it (status 1 awaiting confirmation, no cancel date yet).</summary>
        private ServiceAppointmentInfo Booking(string itemCode, DateTime date)
        {
            // Member name, phone and item name all carry Tag or the item code, so the filters
            // built from Tag below select these rows.
            return new ServiceAppointmentInfo
            {
                Shop_Code = "001", Shop_Name = "一号店", Member_Name = "顾客" + Tag, MobileNo = "139" + Tag, Item_Type = "2", Item_Code = itemCode, Item_Name = "项目" + itemCode,
                Appointment_Date = date, Order_Date = DateTime.Now, OrderMan_Type = "1", Is_PromiseKeeped = "0", Status = "1", Cx_Date = DateHelper.NULL_DATE
            };
        }

        [Fact]
        public void BookingIsStoredOnceThenConfirmedOrCanceled()
        {
            ServiceAppointment bus = new ServiceAppointment();
            // Three days ahead at 10:00, passed unchanged to every Add and Exists so the second
            // Add repeats the first exactly.
            DateTime day = DateTime.Today.AddDays(3).AddHours(10);
            string err;
            Assert.True(bus.Add(Booking("A" + Tag, day), out err), err);
            // Same phone, item and date as the booking above: Add returns false and sets err
            // instead of inserting.
            Assert.False(bus.Add(Booking("A" + Tag, day), out err));
            Assert.Equal("已经存在相同的预约记录！", err);
            // A different item code at the same time is not a duplicate.
            Assert.True(bus.Add(Booking("B" + Tag, day), out err), err);

            string filter = "MobileNo='139" + Tag + "'";
            Assert.Equal(2, bus.GetDataListCnt(filter));
            // Sorted by RID ascending, so list[0] is the A booking and list[1] the B booking, in
            // insert order.
            List<ServiceAppointmentInfo> list = bus.GetList(1, 10, filter, "RID ASC");
            int a = list[0].RID, b = list[1].RID;
            ServiceAppointmentInfo stored = bus.GetEntity(a);
            Assert.Equal(new object[] { "A" + Tag, day, "1", "顾客" + Tag, "一号店" }, new object[] { stored.Item_Code, stored.Appointment_Date, stored.Status, stored.Member_Name, stored.Shop_Name });

            Assert.True(bus.Confirm(a, "0000", "系统管理员"));
            Assert.True(bus.Cancel(b, "0000", "系统管理员", "A", "顾客改期", DateTime.Now));
            stored = bus.GetEntity(b);
            // Status moves from the 1 that Booking sets to 2 on confirm and to 3 on cancel;
            // Cancel's reason and operator type are stored as Cx_Reason and Cx_Operator_Type.
            Assert.Equal(new object[] { "2", "3", "顾客改期", "A" }, new object[] { bus.GetEntity(a).Status, stored.Status, stored.Cx_Reason, stored.Cx_Operator_Type });
            // Exists still finds the confirmed A booking but not the canceled B one, so a canceled
            // booking no longer blocks the same booking, and the B rebooking below succeeds.
            Assert.True(bus.Exists("139" + Tag, "A" + Tag, day));
            Assert.False(bus.Exists("139" + Tag, "B" + Tag, day));
            Assert.True(bus.Add(Booking("B" + Tag, day), out err), err);

            stored.Customer_Remark = "靠窗";
            // The remark set on the entity read back for b is written to row b.
            Assert.True(bus.Update(stored, null, out err), err);
            Assert.Equal("靠窗", bus.GetEntity(b).Customer_Remark);
            // Groups the filter's rows by Item_Code: A has 1 row and B has 2, the canceled one
            // plus the rebooking, so canceled bookings are still counted.
            DataTable stat = bus.GetAppointmentStatDataList(filter, "Item_Code");
            Assert.Equal(new object[] { "A" + Tag, 1, "B" + Tag, 2 }, new object[] { stat.Rows[0]["Item_Code"], Convert.ToInt32(stat.Rows[0]["Appointment_Count"]), stat.Rows[1]["Item_Code"], Convert.ToInt32(stat.Rows[1]["Appointment_Count"]) });

            Assert.True(bus.Delete(a, out err));
            // GetEntity on a deleted RID gives an entity whose RID is 0, not null.
            Assert.Equal(0, bus.GetEntity(a).RID);
            // A filter that starts with AND is refused: GetDataList throws, with a message
            // containing "and".
            Exception ex = Assert.Throws<Exception>(() => bus.GetDataList("AND " + filter, "RID"));
            Assert.Contains("and", ex.Message);
        }

        [Fact]
        public void SeveralItemsAreBookedAtOnceAndDuplicatesCounted()
        {
            ServiceAppointment bus = new ServiceAppointment();
            // Five days ahead at 15:00.
            DateTime day = DateTime.Today.AddDays(5).AddHours(15);
            string err;
            // Item C is booked first so that the multi-item call below meets one duplicate.
            Assert.True(bus.Add(Booking("C" + Tag, day), out err), err);
            List<ChargeItemInfo> items = new List<ChargeItemInfo>
            {
                new ChargeItemInfo { Item_Type = "2", Category_Code = "01", Item_Code = "C" + Tag, Item_Name = "项目C" },
                new ChargeItemInfo { Item_Type = "2", Category_Code = "02", Item_Code = "D" + Tag, Item_Name = "项目D" }
            };
            int suc, fail;
            // The template booking has an empty item code and each ChargeItemInfo supplies its
            // own; C duplicates the booking above and fails, D is stored, giving suc 1 and fail 1.
            bus.Add(Booking("", day), items, out suc, out fail);
            Assert.Equal(new[] { 1, 1 }, new[] { suc, fail });
            DataTable dt = bus.GetDataList("Item_Code='D" + Tag + "'", "RID");
            // The D row takes Item_Category from the charge item's Category_Code and Item_Name
            // from the charge item, and MobileNo from the template booking.
            Assert.Equal(new object[] { "02", "项目D", "139" + Tag }, new object[] { dt.Rows[0]["Item_Category"], dt.Rows[0]["Item_Name"], dt.Rows[0]["MobileNo"] });
        }
    }
}
