using System.Net;
using System.Text.Json;

namespace Allarel.Tests;

// Store panel: dashboard, orders, customers, reports, POS log, help (S1-S4, S21, S24-S27).
// Expects the payment stand-ins to decline: runs apart from the tests that switch them to approve.
[Collection("payment stand-ins")]
public class StorePanelOrdersTests
{
    /// <summary>
    /// The variable holds only a port; the host is always 127.0.0.1.
    /// </summary>
    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);
    static readonly string DoorDash = StandIn("ALLAREL_DOORDASH_PORT", 8096);

    // A store whose admin is logged in, with two items (two categories and brands), a customer and an active driver.
    sealed class Shop
    {
        public HttpClient C; public long Store, Cust, Boy;
        public string CustEmail, CustToken, BoyToken, Day;
        public long[] Cat = new long[2], Brand = new long[2], Prod = new long[2];
        public string[] Upc = new string[2];
    }

    static async Task<Shop> NewShop(string zip = "62701")
    {
        // The day comes from the database's curdate(), so date filters match the server's clock
        // rather than the test machine's.
        var s = new Shop { Day = Convert.ToDateTime(Site.Scalar("select curdate()")).ToString("yyyy-MM-dd") };
        // POSID is a random six-digit number. Callers vary only the zip; an empty zip makes
        // DoorDash refuse the delivery. The store sits at 40.1,-75.1, the driver at 40.2,-75.2 and
        // the order address at 40.3,-75.3, so location checks can tell them apart.
        s.Store = Site.Exec("insert into tbl_storemaster (StoreName,POSID,Status,Address1,City,ZipCode,MobileNumber,EmailId,Latitude,Longititude) values (@n,@p,1,'1 Main St','Springfield',@z,'5550100',@e,40.1,-75.1)",
            ("@n", Site.Unique("Store ")), ("@p", Random.Shared.Next(100000, 999999).ToString()), ("@z", zip), ("@e", Site.Unique("shop") + "@test.local"));
        for (int i = 0; i < 2; i++)
        {
            s.Cat[i] = Site.Exec("insert into tbl_category_master (Category_Name) values (@n)", ("@n", Site.Unique(i == 0 ? "CatA" : "CatB")));
            s.Brand[i] = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID) values (@n,@c)", ("@n", Site.Unique("Brand")), ("@c", s.Cat[i]));
            s.Upc[i] = Site.Unique("U");
            s.Prod[i] = Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,Size,CategoryID,BrandID) values (@u,@n,@z,@c,@b)",
                ("@u", s.Upc[i]), ("@n", i == 0 ? "Red Wine" : "Lager"), ("@z", i == 0 ? "750ML" : "12OZ"), ("@c", s.Cat[i]), ("@b", s.Brand[i]));
            // Both items sell at $10. Item 0 has 20 in stock and item 1 only 3, which makes item 1
            // the low-stock one.
            Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,Size,SalePrice,Item_Qty,Status) values (@s,@p,@c,@b,@u,'',10,@q,1)",
                ("@s", s.Store), ("@p", s.Prod[i]), ("@c", s.Cat[i]), ("@b", s.Brand[i]), ("@u", s.Upc[i]), ("@q", i == 0 ? 20 : 3));
        }
        // Tokens are unique per shop, so Pushes finds only this shop's notifications among the
        // pushes of every test.
        s.CustEmail = Site.Unique("cust") + "@test.local"; s.CustToken = Site.Unique("ctok"); s.BoyToken = Site.Unique("dtok");
        s.Cust = Site.Exec("insert into tbl_customer_master (First_Name,Last_Name,Email,Phone,DOB,storeid,Device_Token,DeviceType) values ('Cara','Client',@e,'5550111','1990-01-01',@s,@t,'ANDROID')",
            ("@e", s.CustEmail), ("@s", s.Store), ("@t", s.CustToken));
        s.Boy = Site.Exec("insert into tbl_deliveryboy_detail (StoreID,FirstName,LastName,IsActive,IsAproved,TokenID,DeviceType,Latitude,Longititude) values (@s,'Dan','Driver',1,1,@t,'IOS','40.2','-75.2')",
            ("@s", s.Store), ("@t", s.BoyToken));
        // The store admin logs in through the real login page, so the client holds a session
        // cookie.
        var user = Site.StoreUser("STOREADMIN", (int)s.Store);
        s.C = await Site.LogIn(user.email, user.password);
        return s;
    }

    // A paid order as the customer app leaves it: 2 x item 0 at $10 and 3 x item 1 at $2, $27.50 paid, with its new-order notification.
    static long Order(Shop s, string status = "Pending", string type = "HOME DELIVERY", string pay = "CASH", string through = "STORE DELIVERY", decimal coupon = 0, decimal offer = 0)
    {
        // A random 12-digit order number, unlikely to collide with orders from other tests.
        var no = Random.Shared.NextInt64(100000000000, 999999999999);
        var id = Site.Exec("insert into tbl_order_master (OrderNo,CustomerID,StoreID,ProcessStatus,Order_Delivary_Type,Delivery_Through_Type,Payment_Type,Total_Unit_Price,Total_Tax_Amount,Total_Coupon_Discount,OfferAmountTotal,Total_Payment_Amount,Shipping_First_name,Shipping_Last_name,Shipping_Address1,Shipping_City,Shipping_State,Shipping_Zip,phone_number,Latitude,Longitude) " +
            "values (@o,@c,@s,@st,@t,@th,@p,26,1.5,@cp,@of,27.5,'Cara','Client','2 Oak St','Springfield','IL','62701','5550111','40.3','-75.3')",
            ("@o", no), ("@c", s.Cust), ("@s", s.Store), ("@st", status), ("@t", type), ("@th", through), ("@p", pay), ("@cp", coupon), ("@of", offer));
        // Line totals: item 0 is 2 x $10 + $1 tax = $21, and item 1 is 3 x $2 + $0.50 = $6.50.
        // Together that is 26 + 1.5 = 27.50, matching the header.
        for (int i = 0; i < 2; i++)
            Site.Exec("insert into tbl_order_detail (OrderID,OrderNo,ProductId,CategoryID,BrandID,UpcCode,Qty,UnitPrice,Tax_Amount,ItemTotalAmount,Item_Order_Date) values (@id,@o,@p,@c,@b,@u,@q,@pr,@t,@tot,now())",
                ("@id", id), ("@o", no), ("@p", s.Prod[i]), ("@c", s.Cat[i]), ("@b", s.Brand[i]), ("@u", s.Upc[i]), ("@q", i == 0 ? 2 : 3), ("@pr", i == 0 ? 10 : 2), ("@t", i == 0 ? 1 : 0.5), ("@tot", i == 0 ? 21 : 6.5));
        // One unread new-order notification per order, which the dashboard counts.
        Site.Exec("insert into tbl_order_notification_details (OrderNo,StoreID,Notification_Action,ProcessStatus) values (@o,@s,1,@st)", ("@o", no), ("@s", s.Store), ("@st", status));
        return no;
    }

    // The customer app's checkout (SaveOrderDetails with the cart, then PaymentCard cash on delivery): 2 x item 0 and 1 x item 1 at $10, $31.50 to pay.
    static async Task<long> AppOrder(Shop s, string type = "HOME DELIVERY")
    {
        async Task<JsonElement> Call(string api, object body)
        {
            // Every call carries the customer app's keys and goes through a fresh client with no
            // login.
            var json = JsonSerializer.SerializeToNode(body)!.AsObject();
            json["AppKey"] = "ALLAREL-CUSTOMER-APP"; json["AuthKey"] = "ALLAREL-CUSTOMER-AUTH";
            var r = await Site.Client().PostJson("/api/AllarelApi/" + api, json).Json();
            Assert.Equal("Success", r.GetProperty("Status").GetString());
            return r;
        }
        var order = (await Call("SaveOrderDetails", new
        {
            StoreID = s.Store.ToString(), CustomerID = s.Cust.ToString(), Order_Source_Type = "APP", DeliveryMethodID = type, Delivery_Through_Type = "STORE DELIVERY",
            total_Unit_Price = "30", total_Tax_Amount = "1.5", total_Payment_Amount = "31.5",
            _objCustDetail = new { Email = s.CustEmail, Firstname = "Cara", Lastname = "Client", Phone = "5550111" },
            _objShipAdress = new { Address1 = "2 Oak St", City = "Springfield", State = "IL", ZipCode = "62701", Latitude = "40.3", Longititude = "-75.3" },
            _ShoppingCart = new[] {
                new { UpcNumber = s.Upc[0], ProductID = s.Prod[0].ToString(), ProductName = "Red Wine", Qty = "2", SalesPrice = "10", TaxAmount = "1", CategoryID = s.Cat[0].ToString(), BrandID = s.Brand[0].ToString() },
                new { UpcNumber = s.Upc[1], ProductID = s.Prod[1].ToString(), ProductName = "Lager", Qty = "1", SalesPrice = "10", TaxAmount = "0.5", CategoryID = s.Cat[1].ToString(), BrandID = s.Brand[1].ToString() } }
        })).GetProperty("OrderNumber").GetString();
        // Cash on delivery, so checkout needs no card payment.
        await Call("PaymentCard", new { OrderNo = order, storeID = s.Store.ToString(), Amount = "31.5", tipAmount = "0", pamentType = "CASH ON DELIVERY" });
        return long.Parse(order);
    }

    static string Status(long no) => Convert.ToString(Site.Scalar("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
    /// <summary>
    /// Whitespace between tags is collapsed so assertions can match runs like
    /// "&lt;td&gt;1&lt;/td&gt;&lt;td&gt;2&lt;/td&gt;" whatever the view's indentation.
    /// </summary>
    static async Task<string> Html(Task<HttpResponseMessage> r) => System.Text.RegularExpressions.Regex.Replace(await (await r).Content.ReadAsStringAsync(), ">\\s+<", "><");
    static async Task<(string status, string msg)> Act(HttpClient c, string path, params (string, string)[] form)
    {
        var j = await c.Post(path, form).Json();
        return (j.GetProperty("Status").GetString(), j.GetProperty("ErrorMsg").GetString());
    }

    // The pushes the stand-in received on a channel (android, ios/customer, ios/deliveryboy ...) for a token.
    static async Task<List<string>> Pushes(string channel, string token) =>
        JsonDocument.Parse(await new HttpClient().GetStringAsync(Push + "/__sent")).RootElement.EnumerateArray()
            .Where(e => e.GetProperty("path").GetString().EndsWith("/" + channel) && e.GetProperty("body").GetString().Contains(token))
            .Select(e => e.GetProperty("body").GetString()).ToList();

    [Fact]
    public async Task S1_dashboard_shows_counts_polls_new_orders_and_marks_them_seen()
    {
        var s = await NewShop();
        // Two orders give two unread notifications.
        var a = Order(s); var b = Order(s);
        var page = await Html(s.C.GetAsync("/StoreDashboard/StoreDashBoard"));
        // These counts come from NewShop: one customer, two categories, two brands and two items.
        Assert.Contains("<td id=\"cntCustomer\">1</td><td id=\"cntCat\">2</td><td id=\"cntBrand\">2</td><td id=\"cntItem\">2</td>", page);

        var n = await s.C.GetAsync("/Store/GetNotifications").Json();
        Assert.Equal("2", n.GetProperty("noticount").GetString());
        // Both sides are sorted because the list's order is not part of the check.
        Assert.Equal(new[] { a.ToString(), b.ToString() }.OrderBy(x => x), n.GetProperty("_objListOrder").EnumerateArray().Select(o => o.GetProperty("OrderNo").GetString()).OrderBy(x => x));

        // ReadOrder answers "1" when it marked something seen and "0" when nothing was left to
        // mark.
        Assert.Equal("1", await Html(s.C.PostAsync("/Store/ReadOrder", null)));
        Assert.Equal("0", (await s.C.GetAsync("/Store/GetNotifications").Json()).GetProperty("noticount").GetString());
        Assert.Equal("0", await Html(s.C.PostAsync("/Store/ReadOrder", null)));
        // Checks in the database that every notification of the store is now marked read.
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_order_notification_details where StoreID=@s and IsRead=0", ("@s", s.Store))));

        // Without a login the dashboard sends to the login page.
        Assert.Equal("/Home/Login", (await Site.Client().GetAsync("/Store/Index")).Headers.Location.OriginalString);
    }

    [Fact]
    public async Task S1_selling_chart_sums_delivered_quantities_per_day_and_category()
    {
        var s = await NewShop();
        // Only delivered orders count: item 0 gives 2 + 2 = 4 and item 1 gives 3 + 3 = 6, while
        // the pending order adds nothing. All orders fall on one day, so the chart has one entry.
        Order(s, "Delivered"); Order(s, "Delivered"); Order(s, "Pending");
        var j = await s.C.GetAsync("/Store/GetSellingChart").Json();
        var day = j.GetProperty("_objChartDetail").EnumerateArray().Single();
        Assert.Equal(new[] { "4", "6" }, day.GetProperty("Qty").EnumerateArray().Select(q => q.GetString()));
        var pie = j.GetProperty("_objpieChartDetail").EnumerateArray().Single();
        // Pie shares are percentages of the 10 units: 4/10 = 40 and 6/10 = 60.
        Assert.Equal(new[] { "40", "60" }, pie.GetProperty("Qty").EnumerateArray().Select(q => q.GetString()));
    }

    [Fact]
    public async Task S2_store_confirms_assigns_and_locates_the_driver_and_rejects_with_pushes_and_restock()
    {
        var s = await NewShop();
        // An inactive driver, which must stay off the assignable list.
        var idle = Site.Exec("insert into tbl_deliveryboy_detail (StoreID,FirstName,LastName,IsActive,IsAproved) values (@s,'Ida','Idle',0,1)", ("@s", s.Store));
        var a = await AppOrder(s); var b = await AppOrder(s);
        Assert.Equal("Pending|Pending", Status(a) + "|" + Status(b));
        // Each app order takes 2 of item 0 at checkout: 20 - 2 - 2 = 16.
        Assert.Equal(16, Convert.ToInt32(Site.Scalar("select Item_Qty from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", s.Store), ("@u", s.Upc[0]))));

        var view = await Html(s.C.Post("/Store/getStoreOrders", ("ordid", a.ToString())));
        Assert.Contains("Order " + a, view); Assert.Contains("Red Wine", view); Assert.Contains("Lager", view);

        Assert.Equal(("Success", "Order Confirmed Successfully !!"), await Act(s.C, "/Store/ConfirmOrder", ("id", a.ToString())));
        Assert.Equal("In Process", Status(a));
        // 31.50 is AppOrder's total, shown with two decimals.
        Assert.Contains(await Pushes("android", s.CustToken), p => p.Contains("Your Order #" + a + " Of Amount $31.50 Has Been Confirmed By Store."));
        // History records the order's initial Pending, then Accepted on confirm.
        Assert.Equal("Pending,Accepted", Site.Scalar("select group_concat(Process_Status order by HistoryID) from tbl_order_history_details where OrderNo=@o", ("@o", a)));

        var boys = JsonDocument.Parse(await Html(s.C.PostAsync("/Store/GetDelivaryBoyList", null))).RootElement.EnumerateArray().Select(x => x.GetProperty("DeliveryBoyID").GetString()).ToList();
        Assert.Equal(new[] { s.Boy.ToString() }, boys);
        Assert.DoesNotContain(idle.ToString(), boys);

        var assigned = JsonDocument.Parse(await Html(s.C.Post("/Store/savedata", ("OrderNo", a.ToString()), ("DelivaryBoyId", s.Boy.ToString())))).RootElement;
        Assert.Equal("Success", assigned.GetProperty("Status").GetString());
        Assert.Equal("Assigned", Status(a));
        Assert.Equal(s.Boy, Convert.ToInt64(Site.Scalar("select DelivaryboyID from tbl_order_master where OrderNo=@o", ("@o", a))));
        // Assignment sends exactly one push to the driver's iOS channel.
        Assert.Single(await Pushes("ios/deliveryboy", s.BoyToken));

        var loc = JsonDocument.Parse(await Html(s.C.Post("/Store/GetDeliveryBoyLocationDetails", ("ID", a.ToString())))).RootElement.GetProperty("DelBoyLocList")[0];
        Assert.Equal(("40.2", "-75.2"), (loc.GetProperty("lat").GetString(), loc.GetProperty("lng").GetString()));
        Assert.StartsWith("40.1", loc.GetProperty("DestiLat").GetString()); // heading to the store until he picks the order up

        var rejected = JsonDocument.Parse(await Html(s.C.Post("/Store/RejectOrder", ("OrderNo", b.ToString()), ("ReasonForReject", "Out of stock")))).RootElement;
        Assert.Equal("Order Rejected Successfully !!", rejected.GetProperty("ErrorMsg").GetString());
        Assert.Equal("Not Accept", Status(b));
        // Rejecting b gives its 2 units back: 16 + 2 = 18.
        Assert.Equal(18, Convert.ToInt32(Site.Scalar("select Item_Qty from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", s.Store), ("@u", s.Upc[0]))));
        Assert.Contains(await Pushes("android", s.CustToken), p => p.Contains("Your Order #" + b + " Of Amount $31.50 Has Been Rejected By Store."));
        // An order number that does not exist.
        Assert.Equal("Record not found", JsonDocument.Parse(await Html(s.C.Post("/Store/RejectOrder", ("OrderNo", "0"))))
            .RootElement.GetProperty("ErrorMsg").GetString());
    }

    [Fact]
    public async Task S2_store_completes_a_picked_up_order_and_mails_the_invoice()
    {
        var s = await NewShop();
        // A self-pickup order is completed by the store without a driver.
        var no = await AppOrder(s, "SELF PICKUP");
        // Not confirmed yet: nothing to complete.
        Assert.Equal(("Failed", "This Order Is Cancelled by Customer !!"), await Act(s.C, "/Store/CompleteOrder", ("id", no.ToString())));
        Assert.Equal("Pending", Status(no));

        await Act(s.C, "/Store/ConfirmOrder", ("id", no.ToString()));
        Assert.Equal(("Success", "Order Completed Successfully."), await Act(s.C, "/Store/CompleteOrder", ("id", no.ToString())));
        Assert.Equal("Delivered", Status(no));
        // Completion stamps the delivered time and mails the invoice to the customer's address.
        Assert.NotNull(Site.Scalar("select OrderDeliveredDateTime from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.NotNull(Site.MailWith(s.CustEmail));
        Assert.Contains(await Pushes("android", s.CustToken), p => p.Contains("You Have Picked Up Your Order #" + no));
        // Notifications with action 2 record each status change in the order it happened.
        Assert.Equal("Accepted,Delivered", Site.Scalar("select group_concat(ProcessStatus order by NotificationID) from tbl_order_notification_details where OrderNo=@o and Notification_Action=2", ("@o", no)));
    }

    [Fact]
    public async Task S2_orders_that_are_cancelled_or_of_another_store_cannot_be_taken()
    {
        var s = await NewShop(); var other = await NewShop();
        // foreign belongs to the other store, so this store's admin must not be able to confirm
        // it.
        var cancelled = Order(s, "Cancelled"); var foreign = Order(other);
        Assert.Equal(("Failed", "This Order Could't Get Confirm, Please Try Again."), await Act(s.C, "/Store/ConfirmOrder", ("id", cancelled.ToString())));
        Assert.Equal(("Failed", "This Order Could't Get Confirm, Please Try Again."), await Act(s.C, "/Store/ConfirmOrder", ("id", foreign.ToString())));
        Assert.Equal("Cancelled", Status(cancelled)); Assert.Equal("Pending", Status(foreign));
        // Refused confirmations send the customer no push.
        Assert.Empty(await Pushes("android", s.CustToken));

        // A pending order is assigned only after the store has taken it.
        var pending = Order(s);
        var j = JsonDocument.Parse(await Html(s.C.Post("/Store/savedata", ("OrderNo", pending.ToString()), ("DelivaryBoyId", s.Boy.ToString())))).RootElement;
        Assert.Equal("This Order Is Cancelled by Customer...", j.GetProperty("ErrorMsg").GetString());
        Assert.Equal("Pending", Status(pending));

        // A card order is rejected only once its refund goes through; the gateway stand-in declines it.
        var card = Order(s, pay: "CARD");
        Assert.Equal("Failed", JsonDocument.Parse(await Html(s.C.Post("/Store/RejectOrder", ("OrderNo", card.ToString())))).RootElement.GetProperty("Status").GetString());
        Assert.Equal("Pending", Status(card));
        // A failed rejection returns no stock, so item 0 keeps all 20.
        Assert.Equal(20, Convert.ToInt32(Site.Scalar("select Item_Qty from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", s.Store), ("@u", s.Upc[0]))));
    }

    [Fact]
    public async Task S2_confirming_a_doordash_order_creates_the_delivery_or_keeps_the_order_when_doordash_refuses()
    {
        var s = await NewShop();
        var no = Order(s, through: "DOOR DASH DELIVERY");
        // Confirming leaves the order In Process with a DoorDash delivery id, and the DoorDash
        // endpoint's log names the order number.
        Assert.Equal("Success", (await Act(s.C, "/Store/ConfirmOrder", ("id", no.ToString()))).status);
        Assert.Equal("In Process", Status(no));
        Assert.NotEqual("", Convert.ToString(Site.Scalar("select DoorDash_Orderid from tbl_order_master where OrderNo=@o", ("@o", no))));
        var sent = await new HttpClient().GetStringAsync(DoorDash + "/__sent");
        Assert.Contains(no.ToString(), sent);

        // A store without a zip is refused by DoorDash, so the confirm fails and the order stays
        // Pending.
        var noZip = await NewShop(zip: "");
        var refused = Order(noZip, through: "DOOR DASH DELIVERY");
        var r = await Act(noZip.C, "/Store/ConfirmOrder", ("id", refused.ToString()));
        Assert.Equal("Failed", r.status); Assert.StartsWith("DoorDash", r.msg);
        Assert.Equal("Pending", Status(refused));
    }

    [Fact]
    public async Task S3_order_pages_list_open_orders_and_delivered_history_by_date()
    {
        var s = await NewShop();
        // The open list covers Pending and In Process; Delivered and Not Accept must not appear.
        var open = Order(s); var taken = Order(s, "In Process"); var done = Order(s, "Delivered"); var rejected = Order(s, "Not Accept");
        var table = await Html(s.C.PostAsync("/Store/OrderHistorytable", null));
        Assert.Contains(open.ToString(), table); Assert.Contains(taken.ToString(), table);
        Assert.DoesNotContain(done.ToString(), table); Assert.DoesNotContain(rejected.ToString(), table);

        // Delivered orders show in the history table and in a date range that covers their day.
        Assert.Contains(done.ToString(), await Html(s.C.PostAsync("/Store/OrderHistorytable1", null)));
        var range = await Html(s.C.Post("/Store/OrderHistoryData", ("FromDateId", s.Day), ("ToDateId", s.Day)));
        Assert.Contains(done.ToString(), range); Assert.DoesNotContain(open.ToString(), range);
        // A past range leaves out today's delivery.
        Assert.DoesNotContain(done.ToString(), await Html(s.C.Post("/Store/OrderHistoryData", ("FromDateId", "2020-01-01"), ("ToDateId", "2020-01-31"))));
        Assert.Equal(HttpStatusCode.OK, (await s.C.GetAsync("/Store/OrderHistory")).StatusCode);
    }

    [Fact]
    public async Task S4_kpi_report_totals_orders_by_status_payment_category_and_asks()
    {
        var s = await NewShop();
        // Two delivered orders of 27.50 each give 55.00, and the rejected one is left out of that
        // row. Of the two delivered orders, one is CARD.
        Order(s, "Delivered"); Order(s, "Delivered", pay: "CARD"); Order(s, "Not Accept");
        // An ask for 4 more of item 0, reported under Red Wine as 1 ask of 4 units.
        Site.Exec("insert into ask_to_seller (ProductStoreID,Email,Message,AskQty,EntryDate,Status) select ProductStoreID,'a@test.local','More?',4,now(),0 from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", s.Store), ("@u", s.Upc[0]));
        var page = await Html(s.C.GetAsync("/Dashboard/Report"));
        Assert.Contains("<tr><td>Delivered</td><td>2</td><td>55.00</td>", page);
        Assert.Contains("<tr><td>CARD</td><td>1</td></tr>", page);
        Assert.Contains("<tr><td>Red Wine</td><td>1</td><td>4</td></tr>", page);
        // The same row appears on the dashboard index.
        Assert.Contains("<tr><td>Delivered</td><td>2</td><td>55.00</td>", await Html(s.C.GetAsync("/Dashboard/Index")));
        // The report redirects to the login page without a session.
        Assert.Equal("/Home/Login", (await Site.Client().GetAsync("/Dashboard/Report")).Headers.Location.OriginalString);
    }

    [Fact]
    public async Task S21_store_blocks_its_customers_and_answers_ask_the_seller_by_mail()
    {
        var s = await NewShop(); var other = await NewShop();
        var list = await Html(s.C.PostAsync("/Store/CustomerTable", null));
        // Only the store's own customers are listed.
        Assert.Contains(s.CustEmail, list); Assert.DoesNotContain(other.CustEmail, list);

        Assert.Equal("Success", (await Act(s.C, "/Store/BlockCust", ("id", s.Cust.ToString()), ("fid", "1"))).status);
        // Blocked customer ids are kept in the store's BlkCustList. fid 1 blocks; fid 0 unblocks
        // and leaves an empty string.
        Assert.Equal(s.Cust.ToString(), Site.Scalar("select BlkCustList from tbl_storemaster where StoreID=@s", ("@s", s.Store)));
        Assert.Contains("<td>Yes</td>", await Html(s.C.PostAsync("/Store/CustomerTable", null)));
        await Act(s.C, "/Store/BlockCust", ("id", s.Cust.ToString()), ("fid", "0"));
        Assert.Equal("", Site.Scalar("select BlkCustList from tbl_storemaster where StoreID=@s", ("@s", s.Store)));

        var asker = Site.Unique("asker") + "@test.local";
        var ask = Site.Exec("insert into ask_to_seller (ProductStoreID,Email,Message,AskQty,EntryDate,Status) select ProductStoreID,@e,'Six bottles?',6,now(),0 from tbl_product_store_master where StoreID=@s and Upc_Code=@u",
            ("@e", asker), ("@s", s.Store), ("@u", s.Upc[0]));
        var table = await Html(s.C.PostAsync("/Store/AskToSellerTable", null));
        Assert.Contains(asker, table); Assert.Contains("Six bottles?", table);
        // Asks show only to the store that owns the product.
        Assert.DoesNotContain(asker, await Html(other.C.PostAsync("/Store/AskToSellerTable", null)));

        var reply = await s.C.Post("/Store/ReplyAskToSeller", ("Id", ask.ToString()), ("StoreReply", "Yes, six in stock")).Json();
        Assert.Equal("Success", reply.GetProperty("status").GetString());
        // The reply is stored and the ask's Status becomes 1.
        Assert.Equal("Yes, six in stock", Site.Scalar("select StoreReply from ask_to_seller where ID=@i and Status=1", ("@i", ask)));
        Assert.NotNull(Site.MailWith(asker));
    }

    [Fact]
    public async Task S24_sales_reports_count_delivered_items_by_category_brand_size_and_day()
    {
        var s = await NewShop();
        // Reports count delivered orders only, at unit price without tax: item 0 is 4 units x $10
        // = 40.00 and item 1 is 6 units x $2 = 12.00.
        Order(s, "Delivered"); Order(s, "Delivered"); Order(s, "Pending");
        (string, string)[] D(params (string, string)[] more) => new[] { ("FromDateId", s.Day), ("ToDateId", s.Day) }.Concat(more).ToArray();

        var items = await Html(s.C.Post("/Store/ProductSelesDetailData", D(("cid", s.Cat[0].ToString()), ("bid", s.Brand[0].ToString()))));
        Assert.Contains("<td>Red Wine</td><td>4</td><td>40.00</td>", items); Assert.DoesNotContain("Lager", items);
        // Without a brand chosen the page shows nothing.
        Assert.Contains("No sales.", await Html(s.C.Post("/Store/ProductSelesDetailData", D(("cid", s.Cat[0].ToString()), ("bid", "")))));

        // Category 1 holds only Lager.
        var perDay = await Html(s.C.Post("/Store/ReportSalesCategoryWise", D(("cid", s.Cat[1].ToString()), ("bid", "0"))));
        Assert.Contains("<td>6</td><td>12.00</td>", perDay); Assert.DoesNotContain("<td>4</td><td>40.00</td>", perDay);
        var brand = await Html(s.C.Post("/Store/ReportSalesBrandWise", D(("bid", s.Brand[0].ToString()))));
        Assert.Contains("<td>4</td><td>40.00</td>", brand); Assert.DoesNotContain("12.00", brand);
        var size = await Html(s.C.Post("/Store/ReportSalesSizeWise", D()));
        // Sizes come from the product master, since the store row's Size is empty.
        Assert.Contains("<td>750ML</td><td>4</td>", size); Assert.Contains("<td>12OZ</td><td>6</td>", size);
        Assert.Contains("<td>Lager</td><td>6</td><td>12.00</td>", await Html(s.C.Post("/Store/ProductSelesFilterbyDateDetailData", D())));
        // The whole day comes to 4 + 6 = 10 units and 40 + 12 = 52.00.
        Assert.Contains("<td>10</td><td>52.00</td>", await Html(s.C.Post("/Store/ProductSelesDateWiseDetailData", D())));
        var sold = await Html(s.C.Post("/Store/ReportProductSalesDetails", D()));
        Assert.Contains("<td>Red Wine</td><td>750ML</td><td>4</td>", sold);
    }

    [Fact]
    public async Task S24_order_history_and_cancelled_rejected_reports_split_by_status()
    {
        var s = await NewShop();
        var home = Order(s, "Delivered"); var pickup = Order(s, "Delivered", type: "SELF PICKUP");
        var cancelled = Order(s, "Cancelled"); var rejected = Order(s);
        // A cash order, so the rejection needs no refund.
        await s.C.Post("/Store/RejectOrder", ("OrderNo", rejected.ToString()));
        (string, string)[] D(string flag) => new[] { ("FromDateId", s.Day), ("ToDateId", s.Day), ("flagid", flag) };

        // Flags select 1 delivered home orders, 4 delivered pickups, 2 cancelled and 3 rejected.
        // Each flag must show its own order and none of the others.
        var byFlag = new Dictionary<string, long> { ["1"] = home, ["4"] = pickup, ["2"] = cancelled, ["3"] = rejected };
        foreach (var (flag, no) in byFlag)
        {
            var h = await Html(s.C.Post("/Store/ReportOrderHistoryData", D(flag)));
            Assert.Contains(no.ToString(), h);
            Assert.All(byFlag.Values.Where(o => o != no), o => Assert.DoesNotContain(o.ToString(), h));
        }
        // Flag 1 lists cancelled orders and flag 2 rejected ones.
        var c = await Html(s.C.Post("/Store/CancelRejectedOrderDetailsData", D("1")));
        Assert.Contains(cancelled.ToString(), c); Assert.DoesNotContain(rejected.ToString(), c);
        Assert.Contains(rejected.ToString(), await Html(s.C.Post("/Store/CancelRejectedOrderDetailsData", D("2"))));
        var lines = await Html(s.C.Post("/Store/CancelRejectItemDetailsData", ("orderno", rejected.ToString())));
        Assert.Contains("Red Wine", lines); Assert.Contains("Lager", lines);
    }

    [Fact]
    public async Task S25_operational_reports_for_drivers_redemptions_stock_payments_and_doordash()
    {
        var s = await NewShop();
        (string, string)[] D(params (string, string)[] more) => new[] { ("FromDateId", s.Day), ("ToDateId", s.Day) }.Concat(more).ToArray();
        // A $3 coupon on the driver's order and a $2 offer on the card order, both delivered.
        var byBoy = Order(s, "Delivered", coupon: 3); var card = Order(s, "Delivered", pay: "CARD", offer: 2);
        Site.Exec("update tbl_order_master set DelivaryboyID=@b where OrderNo=@o", ("@b", s.Boy), ("@o", byBoy));
        var turnedDown = Order(s, "In Process");
        // A history row recording that the driver turned the order down.
        Site.Exec("insert into tbl_order_history_details (OrderNo,StoreID,DeliveryBoyID,Process_Status) values (@o,@s,@b,'Rejected')", ("@o", turnedDown), ("@s", s.Store), ("@b", s.Boy));
        var dd = Order(s, "In Process", through: "DOOR DASH DELIVERY");
        Site.Exec("update tbl_order_master set Dash_Order_Status='cancelled' where OrderNo=@o", ("@o", dd));

        var delivered = await Html(s.C.Post("/Store/ReportOrderHistoryDataDelBoyWise", D(("did", s.Boy.ToString()))));
        Assert.Contains(byBoy.ToString(), delivered); Assert.Contains("Dan Driver", delivered); Assert.DoesNotContain(card.ToString(), delivered);
        var down = await Html(s.C.Post("/Store/ReportDeliveryBoyRejectDetails", D(("did", "0"))));
        // 5 matches the order's 2 + 3 items.
        Assert.Contains(turnedDown.ToString(), down); Assert.Contains("<td>5</td>", down);

        // flagid 1 lists coupon redemptions and flagid 2 offer redemptions.
        var coupons = await Html(s.C.Post("/Store/ReportGetCouponRedeemDetails", D(("flagid", "1"))));
        Assert.Contains(byBoy.ToString(), coupons); Assert.DoesNotContain(card.ToString(), coupons);
        var offers = await Html(s.C.Post("/Store/ReportGetCouponRedeemDetails", D(("flagid", "2"))));
        Assert.Contains(card.ToString(), offers); Assert.DoesNotContain(byBoy.ToString(), offers);

        var low = await Html(s.C.PostAsync("/Store/ReportLowStockItemsDetails", null));
        // Item 1 has 3 in stock against item 0's 20.
        Assert.Contains(s.Upc[1], low); Assert.DoesNotContain(s.Upc[0], low);

        var pay = await s.C.Post("/Store/PaymentDetailsReport", D(("flagid", "2"))).Json();
        Assert.Equal(card.ToString(), pay.GetProperty("_objReturn").EnumerateArray().Single().GetProperty("OrderNo").GetString());
        // Totals count only the delivered orders, one card and one cash; the two In Process cash
        // orders are left out.
        Assert.Equal(("1", "1"), (pay.GetProperty("totalcardpayment").GetString(), pay.GetProperty("totalcashpyment").GetString()));
        Assert.Contains("card 1 orders, cash 1 orders", await Html(s.C.GetAsync("/Store/PaymentDetailsReport")));

        var ddList = await s.C.Post("/Store/GetOrderREjectdoordashList", ("FromDate", s.Day), ("ToDate", s.Day)).Json();
        // Only the order whose DoorDash status is cancelled is listed.
        Assert.Equal(dd.ToString(), ddList.GetProperty("_objreturn").EnumerateArray().Single().GetProperty("OrderNo").GetString());
    }

    [Fact]
    public async Task S26_store_sees_its_pos_uploads_of_a_day_and_keeps_its_upload_categories()
    {
        var s = await NewShop();
        // A readable POSID so the upload log and the saved config can be matched to it.
        Site.Exec("update tbl_storemaster set POSID=@p where StoreID=@s", ("@p", "POS" + s.Store), ("@s", s.Store));
        Site.Exec("insert into tbl_inventor_upate_detail (POSID,StoreID,TotalRecors,`DateTime`) values (@p,@s,10,now()),(@p,@s,12,now())", ("@p", "POS" + s.Store), ("@s", s.Store));
        var log = await Html(s.C.Post("/Store/InventoryUpdateInfoData", ("FromDateId", s.Day), ("ToDateId", s.Day)));
        // Two uploads today show "Yes" with a count of 2; a day without uploads shows "No" and 0.
        Assert.Contains("<td>POS" + s.Store + "</td>", log); Assert.Contains("<td>Yes</td><td>2</td>", log);
        Assert.Contains("<td>No</td><td>0</td>", await Html(s.C.Post("/Store/InventoryUpdateInfoData", ("FromDateId", "2020-01-01"), ("ToDateId", "2020-01-01"))));

        // Id 0 with update false creates a new row, and IsBuyDown true is listed as "Yes".
        var saved = await s.C.Post("/UploadDataConfiguration/SaveConfig", ("Id", "0"), ("update", "false"), ("CategoryId", "77"),
            ("AllaRelCatid", s.Cat[0].ToString()), ("AllaRelCategory", "Wine"), ("IsBuyDown", "true")).Json();
        Assert.Equal("Record  Saved Successfully", saved.GetProperty("responseMessage").GetString());
        var cfg = (await s.C.PostAsync("/UploadDataConfiguration/GetAllConfigs", null).Json()).GetProperty("lst").EnumerateArray().Single();
        Assert.Equal(("POS" + s.Store, "77", "Yes"), (cfg.GetProperty("PosId").GetString(), cfg.GetProperty("CategoryId").GetString(), cfg.GetProperty("IsBuyDown").GetString()));

        // A delete from a client with no login changes nothing, so IsDeleted stays 0.
        await Site.Client().Post("/UploadDataConfiguration/DeleteConfig", ("Id", cfg.GetProperty("Id").GetString()), ("isdeleted", "1"));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select IsDeleted from tbl_store_category_ids_for_data_upload where id=@i", ("@i", cfg.GetProperty("Id").GetString()))));
        var del = await s.C.Post("/UploadDataConfiguration/DeleteConfig", ("Id", cfg.GetProperty("Id").GetString()), ("isdeleted", "1")).Json();

        Assert.Equal("Record Deleted Successfully", del.GetProperty("responseMessage").GetString());
        // The delete is soft: the row stays and IsDeleted becomes 1.
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select IsDeleted from tbl_store_category_ids_for_data_upload where id=@i", ("@i", cfg.GetProperty("Id").GetString()))));
    }

    [Fact]
    public async Task S27_help_pdf_and_app_downloads_are_served()
    {
        var s = await NewShop();
        var shown = await s.C.PostAsync("/OblaLioHelp/ViewPDFDetail", null);
        // ViewPDFDetail redirects to the help page that embeds the PDF.
        Assert.Equal("/OblaLioHelp/Help", shown.Headers.Location.OriginalString);
        Assert.Contains("data=\"/Help/PDF/OblalioHelp.pdf\"", await Html(s.C.GetAsync("/OblaLioHelp/Help")));
        foreach (var url in new[] { "/Help/PDF/OblalioHelp.pdf", "/Store/GetHelpPdfFile" })
        {
            var pdf = await s.C.GetAsync(url);
            Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
            // The body must begin with the PDF signature "%PDF".
            Assert.StartsWith("%PDF", await pdf.Content.ReadAsStringAsync());
        }
        Assert.Contains("/OblaLioHelp/DownloadDelBoyApk", await Html(s.C.GetAsync("/OblaLioHelp/DownloadAppFiles")));
        foreach (var (url, name) in new[] { ("DownloadAdminApk", "OblaLioStoreApp.apk"), ("DownloadDelBoyApk", "OblaLioDriverApp.apk"), ("DownloadAdminApk1", "Androidapk.apk") })
        {
            // Downloads need no login, so a fresh client gets them.
            var r = await Site.Client().GetAsync("/OblaLioHelp/" + url);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains(name, r.Content.Headers.ContentDisposition.ToString());
        }
    }
}
