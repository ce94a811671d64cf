using System.Net.Http.Headers;
using System.Text.Json;

namespace Allarel.Tests;

// Delivery-boy app (D1-D3) and merchant app (M1-M7) JSON APIs.
// Expects the payment stand-ins to decline: runs apart from the tests that switch them to approve.
[Collection("payment stand-ins")]
public class DeliveryAndMerchantApiTests
{
    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);
    static readonly string Epx = StandIn("ALLAREL_EPX_PORT", 8094);
    static readonly string DoorDash = StandIn("ALLAREL_DOORDASH_PORT", 8096);

    static async Task<JsonElement> Api(string action, Dictionary<string, object> body, string ctl = "AllarelApi")
    {
        body.TryAdd("AppKey", "app"); body.TryAdd("AuthKey", "auth");
        return await Site.Client().PostJson($"/api/{ctl}/{action}", body).Json();
    }

    static string S(JsonElement e, string p) => e.GetProperty(p).ValueKind == JsonValueKind.Null ? null : e.GetProperty(p).ToString();

    static async Task<string> Sent(string standIn)
    {
        using var c = new HttpClient();
        return await c.GetStringAsync(standIn + "/__sent");
    }

    static long OrderNo() => Random.Shared.NextInt64(100000000000, 999999999999);

    // An active store with a POS id (the app's order numbers start with it).
    static long NewStore() =>
        Site.Exec("insert into tbl_storemaster (StoreName,POSID,Address1,City,stateid,ZipCode,EmailId,MobileNumber,Status,Latitude,Longititude) values (@n,@p,'1 Main St','Springfield',14,'62701',@e,'5550100',1,39.8,-89.64)",
            ("@n", Site.Unique("Store ")), ("@p", Random.Shared.Next(100000, 999999).ToString()), ("@e", Site.Unique("shop") + "@test.local"));

    // The store's settings and its merchant-app login (the push token the store's notifications go to).
    static string MerchantDevice(long store)
    {
        var token = Site.Unique("mtok");
        Site.Exec("insert into tbl_store_setting_details (StoreID,IsNotificationAllowed,PaymentGatewayType,CUST_NBR,DBA_NBR,MERCH_NBR,TERMINAL_NBR) values (@s,1,'EPX','C1','D1','M1','T1')", ("@s", store));
        Site.Exec("insert into tbl_mrch_login_details (StoreID,DeivceTokenID,DeviceType,AuthToken,LoginDate) values (@s,@t,'ANDROID','x',now())", ("@s", store), ("@t", token));
        return token;
    }

    static (long id, string token) Customer()
    {
        var token = Site.Unique("ctok");
        var id = Site.Exec("insert into tbl_customer_master (First_Name,Last_Name,Email,Phone,Device_Token,DeviceType) values ('Cara','Client',@e,'5550111',@t,'ANDROID')",
            ("@e", Site.Unique("cust") + "@test.local"), ("@t", token));
        return (id, token);
    }

    static (long id, string email, string token) DeliveryBoy(long store, string term = null)
    {
        var email = Site.Unique("dboy") + "@test.local";
        var token = Site.Unique("dtok");
        long termId = term == null ? 0 : Convert.ToInt64(Site.Scalar("select PaymentTermID from tbl_payment_term_master where PaymentTermText=@t", ("@t", term))); // seeded terms
        var id = Site.Exec("insert into tbl_deliveryboy_detail (StoreID,FirstName,LastName,Email_address,password,IsActive,IsAproved,CreateDate,TokenID,DeviceType,PaymentTermID) values (@s,'Dan','Driver',@e,'pw1',1,1,curdate(),@t,'ANDROID',@p)",
            ("@s", store), ("@e", email), ("@t", token), ("@p", termId));
        return (id, email, token);
    }

    // The customer app's checkout (seeded app keys, db/seed/i9.sql): the order with its two-item cart, In Queue,
    // then the payment call, cash on delivery, or for a card the sale result the EPX page hands the app. Then it is Pending.
    static async Task<long> Order(long store, long customer, string payment = "CASH", string through = "STORE DELIVERY")
    {
        var keys = new Dictionary<string, object> { ["AppKey"] = "ALLAREL-CUSTOMER-APP", ["AuthKey"] = "ALLAREL-CUSTOMER-AUTH" };
        var placed = await Api("SaveOrderDetails", new(keys)
        {
            ["StoreID"] = store.ToString(), ["CustomerID"] = customer.ToString(), ["Order_Source_Type"] = "APP", ["DeliveryMethodID"] = "HOME DELIVERY", ["Delivery_Through_Type"] = through,
            ["total_Unit_Price"] = "25", ["total_Delivery_Charge"] = "4", ["total_Payment_Amount"] = "31.5",
            ["_objCustDetail"] = new { Email = (string)Col("select Email from tbl_customer_master where CustomerID=@c", ("@c", customer)), Firstname = "Cara", Lastname = "Client", Phone = "5550111" },
            ["_objShipAdress"] = new { Address1 = "2 Oak St", City = "Springfield", State = "IL", ZipCode = "62701" },
            ["_ShoppingCart"] = new[] { new { UpcNumber = "111", ProductName = "Red Wine", Qty = "2", SalesPrice = "10" }, new { UpcNumber = "222", ProductName = "Lager", Qty = "1", SalesPrice = "5" } }
        });
        Assert.Equal("Success", S(placed, "Status"));
        var no = S(placed, "OrderNumber");
        var paid = payment == "CASH"
            ? await Api("PaymentCard", new(keys) { ["OrderNo"] = no, ["storeID"] = store.ToString(), ["Amount"] = "31.5", ["tipAmount"] = "2.5", ["pamentType"] = "CASH ON DELIVERY" })
            : await Api("EPXSaveSaleTransaction", new(keys) { ["ORDER_NO"] = no, ["TRAN_NBR"] = S(placed, "Transaction_Number"), ["TRAN_TYPE"] = "CCE1", ["AUTH_RESP"] = "00", ["AMOUNT"] = "31.5", ["Tip_Amount"] = "2.5",
                ["AUTH_GUID"] = Site.Unique("GUID"), ["BATCH_ID"] = "1", ["Auth"] = new { CUST_NBR = "C1", MERCH_NBR = "M1", DBA_NBR = "D1", TERMINAL_NBR = "T1" } });
        Assert.Equal("Success", S(paid, payment == "CASH" ? "Status" : "status"));
        Assert.Equal("Pending", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        return long.Parse(no);
    }

    // An order row as D3 reads it back (history and wallet of orders already through the flow).
    static long OrderRow(long store, long customer, string status, long dboy)
    {
        var no = OrderNo();
        Site.Exec("insert into tbl_order_master (OrderNo,CustomerID,StoreID,ProcessStatus,Order_Delivary_Type,Delivery_Through_Type,Payment_Type,Total_Payment_Amount,Total_Delivery_Charge,Order_Tip_Amount,DelivaryboyID) " +
                  "values (@o,@c,@s,@st,'HOME DELIVERY','STORE DELIVERY','CASH',31.5,4,2.5,@d)", ("@o", no), ("@c", customer), ("@s", store), ("@st", status), ("@d", dboy));
        return no;
    }

    // The store confirms a customer's order and assigns it to the delivery boy (merchant app): where D2 starts.
    static async Task<long> AssignedOrder(long store, long customer, long dboy)
    {
        var no = await Order(store, customer);
        var req = new Dictionary<string, object> { ["StoreID"] = store.ToString(), ["OrderNumber"] = no.ToString() };
        Assert.Equal("Success", S(await Api("MrchConfrimOrderDetail", new(req) { ["Pickup_Instruction"] = "" }), "status"));
        Assert.Equal("Success", S(await Api("MrchOrderAssignDetail", new(req) { ["DelivaryBoyId"] = dboy.ToString() }), "status"));
        return no;
    }

    static object Col(string sql, params (string, object)[] a) => Site.Scalar(sql, a);

    [Fact]
    public async Task D1_DeliveryBoyLogsInEditsProfileAndPhotoAndChangesPassword()
    {
        var store = NewStore();
        var (id, email, _) = DeliveryBoy(store);
        var login = await Api("DelivaryBoyLogIN", new() { ["Email"] = email, ["password"] = "pw1", ["DeviceTokenID"] = "newtoken" });
        Assert.Equal("Success", S(login, "status"));
        Assert.Equal(id.ToString(), S(login.GetProperty("_objReturn")[0], "DeliveryBoyID"));
        Assert.Equal("", S(login.GetProperty("_objReturn")[0], "password"));
        Assert.Equal("newtoken", Col("select TokenID from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));

        // the app uploads the photo first, then saves the profile with the file name it got back
        var pick = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 0xFF, 0xD8 }), "photo", "pick.jpg" } };
        var photo = JsonSerializer.Deserialize<string>(await (await Site.Client().PostAsync("/api/AllarelApi/GetfilePath", pick)).Content.ReadAsStringAsync());
        Assert.EndsWith(".jpg", photo);
        var page = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 0x3C, 0x25 }), "photo", "page.aspx" } };
        Assert.Equal("", JsonSerializer.Deserialize<string>(await (await Site.Client().PostAsync("/api/AllarelApi/GetfilePath", page)).Content.ReadAsStringAsync()));

        var upd = await Api("DelivaryBoyUpdate", new() { ["DeliveryBoyID"] = id.ToString(), ["FirstName"] = "Danny", ["LastName"] = "D", ["Address"] = "3 Elm", ["State"] = "IL", ["City"] = "Peoria", ["PhoneNo"] = "5550122", ["Email"] = email, ["ProfileImage"] = photo });
        Assert.Equal("Peoria", S(upd.GetProperty("_objReturn")[0], "City"));
        Assert.Equal(photo, Col("select ProfileImagePath from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));
        // the app's second copy (stored procedure) keeps the state it is sent
        var upd2 = await Api("AppDelivaryBoyUpdate", new() { ["DeliveryBoyID"] = id.ToString(), ["FirstName"] = "Danny", ["LastName"] = "D", ["Address"] = "3 Elm", ["State"] = "WI", ["City"] = "Peoria", ["PhoneNo"] = "5550122", ["Email"] = email, ["ProfileImage"] = "" }, "AppAllarelApi");
        Assert.Equal("WI", S(upd2.GetProperty("_objReturn")[0], "State"));

        var details = await Api("GetDelivaryBoyDetails", new() { ["DeliveryBoyID"] = id.ToString() });
        Assert.Equal("Danny", S(details.GetProperty("_objReturn")[0], "FirstName"));

        var form = new MultipartFormDataContent { { new StringContent(id.ToString()), "DeliveryBoyId" } };
        var file = new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF }); file.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
        form.Add(file, "photo", "me.jpg");
        var up = JsonDocument.Parse(await (await Site.Client().PostAsync("/api/AllarelApi/UploadDeliveryboyProImage", form)).Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("Success", S(up, "status"));
        Assert.EndsWith(".jpg", (string)Col("select ProfileImagePath from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));

        var wrong = await Api("DelivaryBoyChangePassword", new() { ["DeliveryBoyID"] = id.ToString(), ["Email"] = email, ["password"] = "nope", ["newpassword"] = "pw2" });
        Assert.Equal("Failed", S(wrong, "status"));
        var ok = await Api("DelivaryBoyChangePassword", new() { ["DeliveryBoyID"] = id.ToString(), ["Email"] = email, ["password"] = "pw1", ["newpassword"] = "pw2" });
        Assert.Equal("Success", S(ok, "status"));
        var ok2 = await Api("AppDelivaryBoyChangePassword", new() { ["DeliveryBoyID"] = id.ToString(), ["Email"] = email, ["password"] = "pw2", ["newpassword"] = "pw3" }, "AppAllarelApi");
        Assert.Equal("Success", S(ok2, "status"));
        Assert.Equal("pw3", Col("select password from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));
        var old = await Api("DelivaryBoyLogIN", new() { ["Email"] = email, ["password"] = "pw1" });
        Assert.Equal("Invalid Request", S(old, "status"));
    }

    [Fact]
    public async Task D2_DeliveryBoyAcceptsPicksUpAndDeliversWhileCustomerReadsHisLocation()
    {
        var store = NewStore(); var mtok = MerchantDevice(store);
        var (cust, ctok) = Customer();
        var (dboy, _, _) = DeliveryBoy(store, "BOTH TIP AND DELIVERY CHARGE");
        var no = await AssignedOrder(store, cust, dboy);
        var msg = new Dictionary<string, object> { ["OrderNo"] = no.ToString(), ["StoreID"] = store.ToString(), ["DeliveryBoyId"] = dboy.ToString(), ["CustomerId"] = cust.ToString() };

        Assert.Equal("Success", S(await Api("DeliveryBoyAcceptOrder", new(msg) { ["AcceptStatus"] = "1" }), "status"));
        Assert.Equal("Accepted", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Equal("Success", S(await Api("DeliveryBoyAcceptOrder", new(msg) { ["AcceptStatus"] = "2" }), "status"));
        Assert.Equal("Dispatched", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        var sent = await Sent(Push);
        Assert.Contains(ctok, sent); Assert.Contains(mtok, sent);
        Assert.Contains($"Order #{no} Has Been Assigned", sent);

        await Api("DeliveryBoyLatLongUpdate", new() { ["DeliveryBoyID"] = dboy.ToString(), ["Latitude"] = "39.78", ["Longitude"] = "-89.65" });
        var loc = await Api("GetDeliveryBoyLatLong", new() { ["DeliveryBoyID"] = dboy.ToString() });
        Assert.Equal("39.78", S(loc.GetProperty("_objReturn")[0], "Latitude"));
        Assert.Equal("-89.65", S(loc.GetProperty("_objReturn")[0], "Longitude"));

        var fin = await Api("FinalDelivery", new() { ["OrderNo"] = no.ToString(), ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = dboy.ToString(), ["CustomerId"] = cust.ToString(), ["PaymentType"] = "CASH" });
        Assert.Equal("Success", S(fin, "status"));
        Assert.Equal("Delivered", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Equal(1L, Convert.ToInt64(Col("select IsComplete from tbl_delivaryboy_volet_detail where OrderNo=@o", ("@o", no))));
        Assert.Equal("Pending,Accepted,Assigned,Accepted,Dispatched,Delivered", Col("select group_concat(Process_Status order by HistoryID) from tbl_order_history_details where OrderNo=@o", ("@o", no)));
        Assert.Contains($"Has Delivered Your Order #{no}", await Sent(Push));
        Assert.NotNull(Site.MailWith((string)Col("select Email from tbl_customer_master where CustomerID=@c", ("@c", cust))));
    }

    [Fact]
    public async Task D2_DeliveryBoyRejectingAnOrderHandsItBackToTheStore()
    {
        var store = NewStore(); MerchantDevice(store);
        var (cust, _) = Customer();
        var (dboy, _, _) = DeliveryBoy(store, "BOTH TIP AND DELIVERY CHARGE");
        var no = await AssignedOrder(store, cust, dboy);
        var r = await Api("DeliveryBoyAcceptOrder", new() { ["OrderNo"] = no.ToString(), ["StoreID"] = store.ToString(), ["DeliveryBoyId"] = dboy.ToString(), ["CustomerId"] = cust.ToString(), ["AcceptStatus"] = "3", ["ReasonForReject"] = "flat tyre" });
        Assert.Equal("Reject By DeliveryBoy.", S(r, "errorMessage"));
        Assert.Equal("In Process", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Equal(0L, Convert.ToInt64(Col("select DelivaryboyID from tbl_order_master where OrderNo=@o", ("@o", no))));
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from tbl_delivaryboy_volet_detail where OrderNo=@o", ("@o", no))));
        Assert.Equal("flat tyre", Col("select RejectReason from tbl_order_history_details where OrderNo=@o and Process_Status='Rejected'", ("@o", no)));
    }

    [Fact]
    public async Task D3_DashboardHistoryAndWalletShowOnlyTheDeliveryBoysOwnOrders()
    {
        var store = NewStore(); MerchantDevice(store);
        var (cust, _) = Customer();
        var (dboy, _, _) = DeliveryBoy(store);
        var (other, _, _) = DeliveryBoy(store);
        var open = await AssignedOrder(store, cust, dboy);
        await Api("DeliveryBoyLatLongUpdate", new() { ["DeliveryBoyID"] = dboy.ToString(), ["Latitude"] = "39.78", ["Longitude"] = "-89.65" });
        OrderRow(store, cust, "Assigned", other);
        var done1 = OrderRow(store, cust, "Delivered", dboy);
        var done2 = OrderRow(store, cust, "Delivered", dboy);
        foreach (var (o, isPaid) in new[] { (done1, 0), (done2, 1) })
            Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete,IsPaid) values (@d,@s,@o,4,2.5,6.5,now(),1,@p)", ("@d", dboy), ("@s", store), ("@o", o), ("@p", isPaid));

        var dash = await Api("GetDeliverryBoyDashBoard", new() { ["delivaryBoyID"] = dboy.ToString(), ["storeID"] = store.ToString() });
        var orders = dash.GetProperty("_objNewOrder");
        Assert.Equal(1, orders.GetArrayLength());
        Assert.Equal(open.ToString(), S(orders[0], "OrderNumber"));
        // both lines of the order, the store's state and where the delivery boy is
        Assert.Equal("Red Wine,Lager", string.Join(",", orders[0].GetProperty("_objItemDetail").EnumerateArray().Select(i => S(i, "ProductName"))));
        Assert.Equal("IL", S(orders[0], "StoreState"));
        Assert.Equal("39.78|-89.65", S(orders[0].GetProperty("_objDelivaryBoyDetails"), "Latitude") + "|" + S(orders[0].GetProperty("_objDelivaryBoyDetails"), "Longititude"));

        var hist = await Api("GetDeliveryBoyOrderHistory", new() { ["delivaryBoyID"] = dboy.ToString(), ["storeID"] = store.ToString(), ["IsDelivered"] = "1", ["pageNo"] = "0" });
        Assert.Equal("2", S(hist, "totalCount"));

        var unpaid = await Api("GetDelevaryBoyVoletDetail", new() { ["delBoyID"] = dboy.ToString(), ["storeID"] = store.ToString(), ["option"] = "UNPAID", ["pageNO"] = "0", ["voletAmount"] = "0" });
        Assert.Equal(done1.ToString(), S(unpaid.GetProperty("_objDataList")[0], "orderNo"));
        Assert.Equal(1, unpaid.GetProperty("_objDataList").GetArrayLength());
        var paid = await Api("GetDelevaryBoyVoletDetail", new() { ["delBoyID"] = dboy.ToString(), ["storeID"] = store.ToString(), ["option"] = "PAID", ["pageNO"] = "0", ["voletAmount"] = "0" });
        Assert.Equal("6.50", S(paid, "voletAmount"));
        Assert.Equal(done2.ToString(), S(paid.GetProperty("_objDataList")[0], "orderNo"));
    }

    [Fact]
    public async Task M1_MerchantLogsInAndItsTokenGatesTheSettings()
    {
        var store = NewStore(); MerchantDevice(store);
        var (email, pw, uid) = Site.StoreUser("STOREADMIN", (int)store);
        Assert.Equal("Failed", S(await Api("MrchLogin", new() { ["EmailID"] = email, ["Password"] = "bad" }), "status"));
        var login = await Api("MrchLogin", new() { ["EmailID"] = email, ["Password"] = pw, ["DeviceToken"] = "mdev1", ["DeviceType"] = "ANDROID" });
        Assert.Equal("Success", S(login, "status"));
        var token = S(login, "AuthToken");
        Assert.Equal("mdev1", Col("select DeivceTokenID from tbl_mrch_login_details where StoreID=@s", ("@s", store)));

        var denied = await Api("MrchGetStoreSettingDetail", new() { ["StoreID"] = store.ToString(), ["AuthToken"] = "wrong" });
        Assert.Equal("Failed", S(denied, "status"));
        var set = await Api("MrchUpdateStoreSettingdetail", new() { ["StoreID"] = store.ToString(), ["delivery_charge_constant"] = "4.5", ["iscodallowed"] = "1", ["Is_For_Next_Day"] = false });
        Assert.Equal("Success", S(set, "status"));
        var got = await Api("MrchGetStoreSettingDetail", new() { ["StoreID"] = store.ToString(), ["AuthToken"] = token });
        Assert.Equal("4.50", S(got, "delivery_charge_constant"));

        await Api("MrchNotificationSettingdetail", new() { ["StoreID"] = store.ToString(), ["AuthToken"] = token, ["isNotificationallowed"] = "0" });
        Assert.Equal("0", S(await Api("MrchGetNotificationSettingDetails", new() { ["StoreID"] = store.ToString(), ["AuthToken"] = token }), "isNotificationallowed"));

        var prof = await Api("MrchSaveUserProfileDetail", new() { ["StoreID"] = store.ToString(), ["UserID"] = uid.ToString(), ["FirstName"] = "Mia", ["LastName"] = "Owner", ["Address"] = "a", ["City"] = "c", ["State"] = "1", ["EmailID"] = email, ["PhoneNo"] = "1" });
        Assert.Equal("Mia", S(prof.GetProperty("StoreUserDetail"), "FirstName"));
        var sp = await Api("MrchSaveStoreProfileDetail", new() { ["StoreID"] = store.ToString(), ["StoreName"] = "Renamed", ["Address1"] = "9 Main", ["City"] = "c", ["StateID"] = "1", ["ZipCode"] = "1", ["PhoneNo"] = "5", ["EmailID"] = "s@test.local", ["Latitude"] = "39.8", ["Longititude"] = "-89.64" });
        Assert.Equal("Renamed", Col("select StoreName from tbl_storemaster where StoreID=@s", ("@s", store)));
        Assert.Equal("Renamed", S((await Api("MrchGetStoreDetail", new() { ["StoreID"] = store.ToString() })), "StoreName"));

        var cp = await Api("MrchChangePassWord", new() { ["StoreID"] = store.ToString(), ["UserID"] = uid.ToString(), ["EmailID"] = email, ["oldpassword"] = pw, ["newpassword"] = "pw9", ["rePassword"] = "pw9" });
        Assert.Equal("Success", S(cp, "status"));
        Assert.Equal("pw9", Col("select Password from tbl_user_master where UserID=@u", ("@u", uid)));
        Assert.Equal("Success", S(await Api("MrchlogOut", new() { ["StoreID"] = store.ToString(), ["AuthToken"] = token }), "status"));
    }

    [Fact]
    public async Task M2_MerchantConfirmsAssignsAndCompletesAnOrder()
    {
        var store = NewStore(); MerchantDevice(store);
        var (cust, ctok) = Customer();
        var (dboy, _, dtok) = DeliveryBoy(store, "BOTH TIP AND DELIVERY CHARGE");
        var no = await Order(store, cust);
        var req = new Dictionary<string, object> { ["StoreID"] = store.ToString(), ["OrderNumber"] = no.ToString() };

        var list = await Api("MrchNewOnGoingOrderList", new() { ["StoreID"] = store.ToString(), ["IsNewOrderDetails"] = "1", ["pageNO"] = "0" });
        Assert.Equal(no.ToString(), S(list.GetProperty("NewOrderList")[0], "OrderNumber"));
        var detail = await Api("MrchGetOrderDetail", req);
        Assert.Equal(2, detail.GetProperty("_objItemDetail").GetArrayLength());

        Assert.Equal("Success", S(await Api("MrchConfrimOrderDetail", new(req) { ["Pickup_Instruction"] = "back door" }), "status"));
        Assert.Equal("In Process", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Equal("back door", Col("select Pickup_Instructions from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Contains($"Your Order # {no} Has Been Confirmed By Store.", await Sent(Push));

        Assert.Equal("Success", S(await Api("MrchOrderAssignDetail", new(req) { ["DelivaryBoyId"] = dboy.ToString() }), "status"));
        Assert.Equal("Assigned", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        Assert.Equal(6.5m, Convert.ToDecimal(Col("select Total_Amount from tbl_delivaryboy_volet_detail where OrderNo=@o and DeliveryBoyID=@d", ("@o", no), ("@d", dboy))));
        Assert.Contains(dtok, await Sent(Push));
        var ongoing = await Api("MrchNewOnGoingOrderList", new() { ["StoreID"] = store.ToString(), ["IsNewOrderDetails"] = "0", ["pageNO"] = "0" });
        Assert.Equal(no.ToString(), S(ongoing.GetProperty("OnGoingOrderList")[0], "OrderNumber"));

        Assert.Equal("Success", S(await Api("MrchCompleteOrderDetail", req), "status"));
        Assert.Equal("Delivered", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", no)));
        var hist = await Api("MrchgetGetOrderHistoryDetails", new() { ["StoreID"] = store.ToString(), ["pageNO"] = "0", ["FromDateId"] = "", ["ToDateId"] = "" });
        Assert.Equal("1", S(hist, "totalRecords"));
        var rep = await Api("MrchgetReportDetails", new() { ["StoreID"] = store.ToString(), ["pageNO"] = "0", ["FromDateId"] = "2000-01-01", ["ToDateId"] = "2100-01-01", ["IsFlag"] = "1" });
        Assert.Equal(no.ToString(), S(rep.GetProperty("_objreturn")[0], "OrderNo"));
        Assert.Equal("3", S(rep.GetProperty("_objreturn")[0], "QTY"));
        Assert.Contains(ctok, await Sent(Push));
    }

    [Fact]
    public async Task M2_RejectAndDoorDashConfirmReachTheStandIns()
    {
        var store = NewStore(); MerchantDevice(store);
        var (cust, ctok) = Customer();
        var cash = await Order(store, cust);
        var r = await Api("MrchRejectOrderDetail", new() { ["StoreID"] = store.ToString(), ["OrderNumber"] = cash.ToString(), ["ReasonForReject"] = "closed early" });
        Assert.Equal("Ok", S(r, "status"));
        Assert.Equal("Not Accept", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", cash)));
        Assert.Equal("closed early", Col("select RejectReason from tbl_order_history_details where OrderNo=@o and Process_Status='Not Accept'", ("@o", cash)));
        Assert.Contains($"Your Order #{cash}Has Been Rejected By Store", await Sent(Push));

        // a card order is voided at EPX first; the stand-in declines, so the order stays
        var card = await Order(store, cust, "CARD");
        var guid = (string)Col("select AUTH_GUID from tbl_epx_transaction_detail where Order_No=@o", ("@o", card.ToString()));
        var rc = await Api("MrchRejectOrderDetail", new() { ["StoreID"] = store.ToString(), ["OrderNumber"] = card.ToString(), ["ReasonForReject"] = "x" });
        Assert.Contains(guid, await Sent(Epx));
        Assert.Equal("Failed", S(rc, "status"));
        Assert.Equal("Pending", Col("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", card)));

        var dd = await Order(store, cust, "CASH", "DOOR DASH DELIVERY");
        await Api("MrchConfrimOrderDetail", new() { ["StoreID"] = store.ToString(), ["OrderNumber"] = dd.ToString(), ["Pickup_Instruction"] = "" });
        var booked = JsonDocument.Parse(await Sent(DoorDash)).RootElement.EnumerateArray().Select(e => e.GetProperty("body").GetString()).Last(b => b.Contains(dd.ToString()));
        Assert.Contains("\"name\":\"Red Wine\"", booked); // the cart's items are not in the catalogue: their names come from the order
    }

    [Fact]
    public async Task M3_MerchantAddsApprovesAndPaysDeliveryBoys()
    {
        var store = NewStore();
        var email = Site.Unique("newdb") + "@test.local";
        var add = await Api("MrchAddDeliveryBoyByStoreID", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = "0", ["FirstName"] = "Neo", ["LastName"] = "Rider", ["Email"] = email, ["Password"] = "p", ["PhoneNo"] = Random.Shared.NextInt64(1000000000, 9999999999).ToString(), ["Address"] = "a", ["City"] = "c", ["State"] = "s", ["PaymentTermID"] = "0" });
        Assert.Equal("Success", S(add, "status"));
        var id = Convert.ToInt64(Col("select DeliveryBoyID from tbl_deliveryboy_detail where Email_address=@e", ("@e", email)));
        var phone = (string)Col("select PhoneNo from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id));
        var dup = await Api("MrchAddDeliveryBoyByStoreID", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = "0", ["FirstName"] = "Dup", ["LastName"] = "Rider", ["Email"] = Site.Unique("dup") + "@test.local", ["Password"] = "p", ["PhoneNo"] = phone, ["PaymentTermID"] = "0" });
        Assert.Equal("Delivery boy phone number already exists", S(dup, "errorMessage"));
        var (other, _, _) = DeliveryBoy(store);
        var viaApp = await Api("MrchAddDeliveryBoyByStoreID", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = "0", ["FirstName"] = "Ada", ["LastName"] = "Rider", ["Email"] = Site.Unique("appdb") + "@test.local", ["Password"] = "p", ["PhoneNo"] = Random.Shared.NextInt64(1000000000, 9999999999).ToString(), ["PaymentTermID"] = "0" }, "AppAllarelApi");
        Assert.Equal("Success", S(viaApp, "status"));
        var list = await Api("MrchGetDeliveryBoyDetailsByStoreID", new() { ["StoreID"] = store.ToString() });
        Assert.Equal(3, list.GetProperty("deliveryboylist").GetArrayLength());

        await Api("MrchActiveDeactiveDeliveryBoy", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = id.ToString(), ["Flag"] = "1", ["IsFlag"] = "2" });
        Assert.Equal(1L, Convert.ToInt64(Col("select IsAproved from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id))));

        var form = new MultipartFormDataContent { { new StringContent(id.ToString()), "DeliveryBoyId" } };
        form.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "kyc", "id.jpg");
        await Site.Client().PostAsync("/api/AllarelApi/UploadDeliveryboyKYCImage", form);
        Assert.EndsWith(".jpg", (string)Col("select KYCImagePath from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));
        var kyc = S((await Api("GetDelivaryBoyDetails", new() { ["DeliveryBoyID"] = id.ToString() })).GetProperty("_objReturn")[0], "KycImage"); // D1 links it
        Assert.Equal(System.Net.HttpStatusCode.OK, (await Site.Client().GetAsync(new Uri(kyc).PathAndQuery)).StatusCode);

        var v1 = Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete) values (@d,@s,1,4,1,5,now(),1)", ("@d", other), ("@s", store));
        Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete) values (@d,@s,2,3,0,3,now(),1)", ("@d", other), ("@s", store));
        var unpaid = await Api("MrchGetDeliveryBoyVoletUnPaidList", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = other.ToString(), ["pageNO"] = "0" });
        Assert.Equal(2, unpaid.GetProperty("TrnsectionList").GetArrayLength());
        await Api("MrchSavePaidVolet", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = other.ToString(), ["VoletIds"] = v1.ToString(), ["IsPayAll"] = "0", ["UserID"] = "1" });
        var paid = await Api("MrchGetDeliveryBoyVoletPaidList", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = other.ToString(), ["pageNO"] = "0" });
        Assert.Equal(v1.ToString(), S(paid.GetProperty("TrnsectionList")[0], "VoletID"));
        Assert.Equal(1, paid.GetProperty("TrnsectionList").GetArrayLength());
        var wallet = await Api("MrchGetDeliveryBoyVoletList", new() { ["StoreID"] = store.ToString() });
        Assert.Equal(1, wallet.GetProperty("DeliveryboyVoletList").GetArrayLength());

        // "pay all" pays the two entries left
        Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete) values (@d,@s,3,2,0,2,now(),1)", ("@d", other), ("@s", store));
        Assert.Equal("Success", S(await Api("MrchSavePaidVolet", new() { ["StoreID"] = store.ToString(), ["DeliveryBoyID"] = other.ToString(), ["IsPayAll"] = "1", ["UserID"] = "1" }), "status"));
        Assert.Equal("0", Convert.ToString(Col("select count(*) from tbl_delivaryboy_volet_detail where DeliveryBoyID=@d and IsPaid=0", ("@d", other))));
    }

    [Fact]
    public async Task M4_MerchantManagesStoreProductsAndCategorySaleHours()
    {
        var store = NewStore();
        var cat = Site.Exec("insert into tbl_category_master (Category_Name,Status) values (@n,1)", ("@n", Site.Unique("Cat")));
        long Item(string upc) => Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,Upc_Code,RegularPrice,SalePrice,Item_Qty,Status) values (@s,0,@c,@u,12,10,5,1)", ("@s", store), ("@c", cat), ("@u", upc));
        var p1 = Item(Site.Unique("U")); Item(Site.Unique("U"));
        var list = await Api("GetStoreProductDetailsList", new() { ["StoreID"] = store.ToString(), ["CategoryID"] = cat.ToString(), ["PageNo"] = "0" });
        Assert.Equal("2", S(list, "TotalCount"));
        var cats = await Api("MrchGetCategoryList", new() { ["StoreID"] = store.ToString() });
        Assert.Equal(cat.ToString(), S(cats.GetProperty("list")[0], "CategoryID"));

        await Api("UpdateStoreItemsDetails", new() { ["StoreID"] = store.ToString(), ["ProductStoreID"] = p1.ToString(), ["SalesPrice"] = "$9.50", ["StockQty"] = "7" });
        Assert.Equal(9.5m, Convert.ToDecimal(Col("select SalePrice from tbl_product_store_master where ProductStoreID=@p", ("@p", p1))));
        Assert.Equal(7, Convert.ToInt32(Col("select Item_Qty from tbl_product_store_master where ProductStoreID=@p", ("@p", p1))));
        await Api("AddItemInTopPic", new() { ["StoreID"] = store.ToString(), ["ProductStoreID"] = p1.ToString() });
        Assert.True(Convert.ToBoolean(Col("select Is_Top_Pic from tbl_product_store_master where ProductStoreID=@p", ("@p", p1))));
        await Api("RemoveItemFromTopPic", new() { ["StoreID"] = store.ToString(), ["ProductStoreID"] = p1.ToString() });
        Assert.False(Convert.ToBoolean(Col("select Is_Top_Pic from tbl_product_store_master where ProductStoreID=@p", ("@p", p1))));
        await Api("ActiveDeativeItems", new() { ["StoreID"] = store.ToString(), ["ProductStoreID"] = p1.ToString(), ["Status"] = "0", ["Flag"] = "0" });
        Assert.Equal(0, Convert.ToInt32(Col("select Status from tbl_product_store_master where ProductStoreID=@p", ("@p", p1))));

        var times = new[] { new { weekday = "Monday", starttime = "10:00", endtime = "22:00" }, new { weekday = "Sunday", starttime = "12:00", endtime = "18:00" } };
        var missing = await Api("SetCategorySalleTime", new() { ["StoreID"] = store.ToString(), ["catid"] = cat.ToString() });
        Assert.Equal("Please Pass Required Parameters.", S(missing, "ErrorMessage"));
        await Api("SetCategorySalleTime", new() { ["StoreID"] = store.ToString(), ["catid"] = cat.ToString(), ["_objSaleTimeList"] = times });
        var got = await Api("GetCategorySaleTIme", new() { ["StoreID"] = store.ToString(), ["catid"] = cat.ToString() });
        Assert.Equal(2, got.GetProperty("_objSaleTimeList").GetArrayLength());
        var failed = await Api("SetCategorySalleTime", new() { ["StoreID"] = store.ToString(), ["catid"] = cat.ToString(), ["_objSaleTimeList"] = new[] { times[0], new { weekday = "Friday", starttime = "10:00:00 AM", endtime = "10:00:00 PM" } } });
        Assert.Equal("Failed", S(failed, "Status"));
        Assert.Equal(new[] { "Monday", "Sunday" }, failed.GetProperty("_objSaleTimeList").EnumerateArray().Select(t => S(t, "weekday")).ToArray());
    }

    [Fact]
    public async Task M5_MerchantAddsVirtualItemsAndAssignsThemToSizes()
    {
        var store = NewStore();
        var code = Site.Unique("DEP");
        var item = new Dictionary<string, object> { ["StoreID"] = store.ToString(), ["ProductStoreID"] = "0", ["ProductName"] = "Bottle Deposit", ["ProductValue"] = "0.10", ["Item_Code"] = code, ["CategoryID"] = "0", ["Qty"] = "1" };
        var add = await Api("MrchSaveVirtualItem", item);
        Assert.Equal("Success", S(add, "status"));
        Assert.Equal(code, S(add.GetProperty("VirtualItemList")[0], "Item_Code"));
        Assert.Equal("UPC Code already Exist", S(await Api("MrchSaveVirtualItem", item), "errorMessage"));
        Assert.Equal(1L, Convert.ToInt64(Col("select count(*) from tbl_product_store_master where StoreID=@s and Upc_Code=@c and Is_VirtualItem=1", ("@s", store), ("@c", code))));

        var assign = await Api("MrchSaveAssignVirtualItem", new() { ["StoreID"] = store.ToString(), ["ItemSize"] = "750ML", ["Item_Code"] = code, ["Qty"] = "1", ["CategoryID"] = "0" });
        Assert.Equal("Success", S(assign, "status"));
        var id = S(assign.GetProperty("AssignVirtualItemList")[0], "ID");
        var rem = await Api("MrchRemoveAssignVirtualItemDetail", new() { ["StoreID"] = store.ToString(), ["ID"] = id });
        Assert.Equal(0, rem.GetProperty("AssignVirtualItemList").GetArrayLength());
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from tbl_sizedetails where ID=@i", ("@i", id))));
    }

    [Fact]
    public async Task M6_MerchantManagesCouponsAndTaxCodes()
    {
        var store = NewStore();
        var code = Site.Unique("C");
        var save = await Api("MrchSaveUpdateCouponCodeDetails", new() { ["StoreID"] = store.ToString(), ["CouponCodeID"] = "0", ["CouponCode"] = code, ["CouponTitle"] = "Save", ["DiscountFlat"] = "5", ["DiscountPercent"] = "0", ["UseMultiple"] = "1", ["ExpDateFrom"] = "2026-01-01", ["ExpDateTo"] = "2027-01-01", ["MinOrderAmount"] = "10" });
        Assert.Equal("Success", S(save, "status"));
        var list = await Api("MrchGetCouponCodeDetails", new() { ["StoreID"] = store.ToString() });
        var coupon = list.GetProperty("list")[0];
        Assert.Equal(code, S(coupon, "CouponCode"));
        await Api("MrchactiveDeactiveCoupan", new() { ["StoreID"] = store.ToString(), ["CouponID"] = S(coupon, "CouponCodeID"), ["IsActive"] = "0" });
        Assert.Equal(0, Convert.ToInt32(Col("select Status from tbl_coupon_master where Coupon_No=@c", ("@c", code))));

        await Api("MrchInsertTaxCode", new() { ["StoreID"] = store.ToString(), ["ID"] = "0", ["TaxCode"] = "ST", ["Percentage"] = "8.5", ["Description"] = "state" });
        var codes = await Api("MrchTaxCodeList", new() { ["StoreID"] = store.ToString() });
        var taxId = S(codes.GetProperty("objTaxCode")[0], "ID");
        var cat = Site.Exec("insert into tbl_category_master (Category_Name) values (@n)", ("@n", Site.Unique("Cat")));
        var ins = await Api("MrchInsertTaxCodeSetting", new() { ["StoreID"] = store.ToString(), ["ID"] = "0", ["TaxCodeID"] = taxId, ["CategoryID"] = cat.ToString() });
        Assert.Equal("Success", S(ins, "status"));
        var settings = await Api("MrchTaxCodeSettingList", new() { ["StoreID"] = store.ToString() });
        var row = settings.GetProperty("objTaxCodesetting")[0];
        Assert.Equal("ST", S(row, "TaxCode"));
        Assert.Equal(cat.ToString(), S(row, "CategoryID"));
        var inUse = await Api("MrchDeleteTaxCode", new() { ["StoreID"] = store.ToString(), ["Id"] = taxId });
        Assert.Equal("Failed", S(inUse, "status"));
        await Api("MrchDeleteTaxCodeSetting", new() { ["StoreID"] = store.ToString(), ["Id"] = S(row, "ID") });
        await Api("MrchDeleteTaxCode", new() { ["StoreID"] = store.ToString(), ["Id"] = taxId });
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from tbl_taxcode_master where StoreID=@s", ("@s", store))));
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from tbl_taxcode_setting where StoreID=@s", ("@s", store))));
    }

    [Fact]
    public async Task M7_MerchantSetsStoreAndDeliveryHours()
    {
        var store = NewStore();
        var times = new[] { new { weekday = "1", starttime = "09:00", endtime = "21:00" }, new { weekday = "2", starttime = "09:00", endtime = "17:00" } };
        var r = await Site.Client().PostJson("/api/AllarelApi/SaveStoreTimings", new { storeid = store.ToString(), objSaleTimeList = times }).Json();
        Assert.Equal("Success", S(r, "status"));
        Assert.Equal(2L, Convert.ToInt64(Col("select count(*) from tbl_store_sale_time where StoreId=@s", ("@s", store))));
        var d = await Site.Client().PostJson("/api/AllarelApi/SaveDeliveryTimings", new { storeid = store.ToString(), objSaleTimeList = times.Take(1) }).Json();
        Assert.Equal("Success", S(d, "status"));
        Assert.Equal("09:00", Col("select TimeStart from tbl_store_delivery_time where StoreId=@s", ("@s", store)));
    }

    [Fact]
    public async Task M7_MerchantCreatesUpdatesAndSwitchesOffersAndPutsProductsInThem()
    {
        var store = NewStore();
        var tpl = Site.Exec("insert into tbl_offer_template_master (Template_Name) values (@n)", ("@n", Site.Unique("Flat ")));
        var offer = new Dictionary<string, object> { ["StoreID"] = store.ToString(), ["TempleteID"] = tpl.ToString(), ["Offer_No"] = "OF1", ["Offer_Title"] = "Ten off", ["Discount_Flat"] = "10", ["Discount_Percentage"] = "0", ["Exp_Date_From"] = "2026-01-01", ["Exp_Date_To"] = "2026-12-31", ["Min_Order_Amount"] = "20", ["Status"] = "1", ["Max_Order"] = "1", ["Max_Discount"] = "10", ["Is_Birthday_Offer"] = "0" };
        Assert.Equal("Success", S(await Api("CreateNewOffer", offer), "status"));
        Assert.Contains(tpl.ToString(), (await Api("GetTemplateList", new())).GetProperty("_objtemp").ToString());
        var list = await Api("GetStoreOfferList", new() { ["StoreID"] = store.ToString() });
        var row = list.GetProperty("_objreturn")[0];
        Assert.Equal("Ten off", S(row, "Offer_Title"));
        var id = S(row, "OfferID");

        await Api("UpdateOffer", new(offer) { ["OfferID"] = id, ["Offer_Title"] = "Five percent", ["Discount_Flat"] = "0", ["Discount_Percentage"] = "5" });
        Assert.Equal("Five percent", Col("select Offer_Title from tbl_store_offer_details where OfferID=@i", ("@i", id)));
        await Api("ActiveDeactiveOffer", new() { ["StoreID"] = store.ToString(), ["OfferID"] = id, ["Status"] = "0" });
        Assert.Equal(0, Convert.ToInt32(Col("select Status from tbl_store_offer_details where OfferID=@i", ("@i", id))));
        var inRange = await Api("GetStoreOfferListDatewise", new() { ["StoreID"] = store.ToString(), ["Exp_Date_From"] = "2026-06-01", ["Exp_Date_To"] = "2026-06-30" });
        Assert.Equal(1, inRange.GetProperty("_objreturn").GetArrayLength());
        var later = await Api("GetStoreOfferListDatewise", new() { ["StoreID"] = store.ToString(), ["Exp_Date_From"] = "2027-06-01", ["Exp_Date_To"] = "2027-06-30" });
        Assert.NotEqual("Success", S(later, "status"));

        var upc = Site.Unique("U");
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,Upc_Code,SalePrice,Item_Qty) values (@s,0,0,@u,5,5)", ("@s", store), ("@u", upc));
        var none = await Api("AddProductInOffer", new() { ["StoreID"] = store.ToString(), ["UpcCode"] = "no-such-upc" });
        Assert.Equal("Item not Added in offer", S(none, "errorMessage"));
        Assert.Equal("Success", S(await Api("AddProductInOffer", new() { ["StoreID"] = store.ToString(), ["UpcCode"] = upc }), "status"));
        Assert.Equal(1L, Convert.ToInt64(Col("select count(*) from allarel_app_offer_details where storeid=@s and upc_code=@u", ("@s", store), ("@u", upc))));
        Assert.Equal("Success", S(await Api("RemoveProductInOffer", new() { ["StoreID"] = store.ToString(), ["UpcCode"] = upc }), "status"));
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from allarel_app_offer_details where storeid=@s and upc_code=@u", ("@s", store), ("@u", upc))));
    }

    [Fact]
    public async Task M7_MerchantPicksRecipesAndSeesGiftCardSales()
    {
        var store = NewStore();
        var recipe = Site.Exec("insert into recipe_master (RecipesTitle,Ingredients,Instrucation,CategoyID,Create_Date,IsActive) values (@t,'rum','mix',0,now(),1)", ("@t", Site.Unique("Mojito ")));
        Assert.Equal("Success", S(await Api("AddStoreRecipe", new() { ["StoreID"] = store.ToString(), ["RecipesID"] = recipe.ToString() }), "Status"));
        Assert.Equal(1L, Convert.ToInt64(Col("select count(*) from recipe_store_list_details where storeid=@s and RecipeID=@r", ("@s", store), ("@r", recipe))));
        var list = await Api("GetStoreRecipeList", new() { ["StoreID"] = store.ToString() });
        Assert.Contains(recipe.ToString(), list.GetProperty("_objRecipeList").ToString());
        await Api("DeleteStoreRecipe", new() { ["StoreID"] = store.ToString(), ["RecipesID"] = recipe.ToString() });
        Assert.Equal(0L, Convert.ToInt64(Col("select count(*) from recipe_store_list_details where storeid=@s and RecipeID=@r", ("@s", store), ("@r", recipe))));

        var (sender, _) = Customer(); var (receiver, _) = Customer();
        var sold = OrderNo();
        Site.Exec("insert into tbl_order_master (OrderNo,CustomerID,StoreID,ProcessStatus,Order_Detail_Type,Total_Payment_Amount) values (@o,@c,@s,'Delivered','GIFTCARD',50),(@o2,@c,@s,'Pending','GIFTCARD',25)",
            ("@o", sold), ("@o2", OrderNo()), ("@c", sender), ("@s", store));
        Site.Exec("insert into gift_card_order_details (OrderNo,SendCustomerId,GiftCard_Amout,Reciever_CustomerID,Recever_Mobile_Number,StoreId) values (@o,@c,50,@r,'5559876',@s)",
            ("@o", sold.ToString()), ("@c", sender), ("@r", receiver), ("@s", store));
        var gc = await Site.Client().PostJson("/api/AllarelApi/GetGiftCardOrderHistoryStoreWise", new { storeid = store.ToString(), appKey = "app", authKey = "auth", pageNo = "0" }).Json();
        Assert.Equal("1", S(gc, "totalRecords"));
        var sale = gc.GetProperty("objGiftCardOrderHistory")[0];
        Assert.Equal(sold.ToString(), S(sale, "orderno"));
        Assert.Equal("5559876", S(sale, "mobileno"));
    }
}
