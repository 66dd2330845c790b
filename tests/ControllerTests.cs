/*
 * Calls the Controller's server methods directly, with no screen involved: location lookup,
 * shipment lookup by label, trip fetch and edit, label alerts, and full receipt. A successful call
 * is checked by reading the state back through another Controller call, such as a trip's shipment
 * ids or the to-be-received list. A failing call runs inside Clerk.Run after Clerk.Answer has
 * named each Error box it raises. The test then checks the value the call returns on failure:
 * int.MinValue, null or false.
 */
using System;
using System.Linq;
using System.Web.Services.Protocols;
using Elsazo.MatrixMobile.CF.DomainObjects;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// The Controller calls that no screen makes.
	/// </summary>
	[TestFixture]
	public class ControllerTests
	{
		[Test]
		public void GetLocationEntityId()
		{
			Assert.That(Controller.GetLocationEntityId("MEM"), Is.EqualTo(100));

			// unknown starts at 0, so the assertion passes only if the failing lookup really
			// returned int.MinValue.
			int unknown = 0;
			Clerk.Answer("Error");
			Clerk.Run(() => unknown = Controller.GetLocationEntityId("XXX"));
			Assert.That(unknown, Is.EqualTo(int.MinValue));
		}

		[Test]
		public void GetShipmentByLabel()
		{
			// With false the label is read as a package label, giving exactly the one row for
			// package 6001.
			ShipmentLite[] package = Controller.GetShipmentByLabel("PKG6001", false).ShipmentLite;
			Assert.That(package.Select(s => s.PACKAGE_ID), Is.EqualTo(new[] { 6001 }));
			Assert.That(package[0].EM_SHIPMENT_ID, Is.EqualTo(1101));

			// With true the label is read as a master, so every package on MB200 comes back;
			// EquivalentTo ignores row order.
			ShipmentLite[] master = Controller.GetShipmentByLabel("MB200", true).ShipmentLite;
			Assert.That(master.Select(s => s.PACKAGE_LABEL), Is.EquivalentTo(new[] { "PKG6001", "PKG6002" }));
		}

		[Test]
		public void TripCalls()
		{
			Trip trip = Controller.GetTripByIdAndPopulationLevel(1, 3);
			Assert.That(trip.CONVEYANCE_ID_NUMBER, Is.EqualTo("TRK100"));

			Trip[] trips = Controller.GetTripsByConveyanceIDNumberAndDate("TRK200", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(3));
			Assert.That(trips.Select(t => t.TRIP_INSTANCE_ID), Is.EqualTo(new[] { 2 }));

			// Adding 1107 to trip 2 and then removing it leaves the trip as it started.
			Assert.That(Controller.AddShipmentsToTrip(new[] { 1107 }, 2), Is.True);
			Assert.That(Controller.GetTripByIdAndPopulationLevel(2, 3).EM_SHIPMENT_IDS, Does.Contain(1107));
			Assert.That(Controller.RemoveShipmentFromTrip(new[] { 1107 }, 2), Is.True);
			Assert.That(Controller.GetTripByIdAndPopulationLevel(2, 3).EM_SHIPMENT_IDS, Does.Not.Contain(1107));

			// An unknown trip: the fault's message, then the error box.
			bool added = true;
			// Four answers: each of the two failing calls shows the fault's message and then the
			// error box.
			Clerk.Answer("Error");
			Clerk.Answer("Error");
			Clerk.Answer("Error");
			Clerk.Answer("Error");
			Clerk.Run(() =>
			{
				trip = Controller.GetTripByIdAndPopulationLevel(99, 3);
				added = Controller.AddShipmentsToTrip(new[] { 1107 }, 99);
			});
			Assert.That(trip, Is.Null);
			Assert.That(added, Is.False);
		}

		[Test]
		public void InsertLabelAlertWithReturnListsTheLabelsAlerts()
		{
			// Each call inserts an alert for PKG9901 and returns that label's alerts. The second
			// list is therefore one longer than the first, whatever alerts earlier runs left.
			string[] first = Controller.InsertLabelAlertWithReturn("PKG9901", false, 1, DateTime.Today, DateTime.Today.AddDays(1));
			string[] second = Controller.InsertLabelAlertWithReturn("PKG9901", false, 1, DateTime.Today, DateTime.Today.AddDays(1));
			Assert.That(second.Length, Is.EqualTo(first.Length + 1));
			Assert.That(second, Has.All.Contains("PKG9901"));
		}

		/// <summary>
		/// Ids of the shipments the server still expects in a window from three days before now to
		/// three days after.
		/// </summary>
		private static int[] ToBeReceived()
		{
			return Controller.GetShipmentsToBeReceived(DateTime.Now.AddDays(-3), DateTime.Now.AddDays(3)).ShipmentLite.Select(s => s.EM_SHIPMENT_ID).ToArray();
		}

		[Test]
		public void ReceiveFullShipmentsNoErrorHandling()
		{
			ShipmentReceiptDoc receiptDoc = new ShipmentReceiptDoc();
			receiptDoc.AUTHOR = Session.User;
			receiptDoc.SHIPMENT_RECEIPTS = new[] { new ShipmentReceipt { BUSINESS_UNIT_ID = 1, EM_SHIPMENT_ID = 1007, SHIPMENT_DATETIME = DateTime.Now } };
			Assert.That(ToBeReceived(), Does.Contain(1007));
			Controller.ReceiveFullShipmentsNoErrorHandling(receiptDoc);
			Assert.That(ToBeReceived(), Does.Not.Contain(1007));

			// The same document is reused with the unknown shipment 9999. No answer is queued,
			// because this call lets the SoapException reach the caller with the Client fault
			// code.
			receiptDoc.SHIPMENT_RECEIPTS[0].EM_SHIPMENT_ID = 9999;
			SoapException fault = Assert.Throws<SoapException>(() => Controller.ReceiveFullShipmentsNoErrorHandling(receiptDoc));
			Assert.That(fault.Code, Is.EqualTo(SoapException.ClientFaultCode));
		}
	}
}
