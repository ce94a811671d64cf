using System.Net;
using System.Text.Json;

namespace Allarel.Tests;

// The customer app's API (C1-C11): AllarelApiController and, where it carries the same job, AppAllarelApiController.
// The card tests switch the payment stand-ins to approve, so the class shares the payment collection.
[Collection("payment stand-ins")]
public class CustomerAppApiTests
{
    const string Api = "/api/AllarelApi/", App = "/api/AppAllarelApi/";
    const string AppKey = "ALLAREL-CUSTOMER-APP", AuthKey = "ALLAREL-CUSTOMER-AUTH";

    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);
    static readonly string Sms = StandIn("ALLAREL_SMS_PORT", 8092);
    static readonly string Tunnel = StandIn("ALLAREL_PAYTUNNEL_PORT", 8093);
    static readonly string Nmi = StandIn("ALLAREL_NMI_PORT", 8095);

    // The app's JSON: the key pair plus the fields of the call.
    static async Task<JsonElement> Call(string path, object body)
    {
        var json = JsonSerializer.SerializeToNode(body)!.AsObject();
        if (!json.ContainsKey("AppKey")) { json["AppKey"] = AppKey; json["AuthKey"] = AuthKey; }
        return await Site.Client().PostJson(path, json).Json();
    }
    static string Str(JsonElement e, string name) => e.GetProperty(name).ValueKind == JsonValueKind.Null ? null : e.GetProperty(name).ToString();
    static List<JsonElement> Rows(JsonElement e, string name) => e.GetProperty(name).ValueKind == JsonValueKind.Array ? e.GetProperty(name).EnumerateArray().ToList() : new();
    static string Db(string sql, params (string, object)[] args) => Convert.ToString(Site.Scalar(sql, args));

    static async Task<List<string>> Sent(string standIn) =>
        JsonDocument.Parse(await new HttpClient().GetStringAsync(standIn + "/__sent")).RootElement.EnumerateArray().Select(e => e.GetProperty("body").GetString()).ToList();
    static async Task Approve(string standIn, bool on) =>
        Assert.Equal(HttpStatusCode.OK, (await new HttpClient().PostAsync(standIn + "/__approve", new StringContent(on ? "true" : "false"))).StatusCode);

    record Shop(long Id, string Pos, string Tag, string Email, string Phone, long Cat, long Brand, Dictionary<string, string> Upc);

    // A store (Illinois) with its settings, a beer category (10% tax) with two brands, a brandless wine category,
    // three items and a bottle deposit (virtual item) on the 6PK size.
    static Shop NewShop()
    {
        var tag = Site.Unique("c");
        var pos = Random.Shared.Next(100000, 999999).ToString();
        var phone = "312" + Random.Shared.Next(1000000, 9999999);
        long id;
        do id = Site.Exec("insert into tbl_storemaster (StoreName,POSID,Address1,City,stateid,EmailId,MobileNumber,Latitude,Longititude,Status) values (@n,@p,'1 Main St','Chicago',14,@e,@m,41.88,-87.63,1)",
            ("@n", tag + " Liquors"), ("@p", pos), ("@e", tag + "@store.test.local"), ("@m", phone));
        while (id == 52); // the store list leaves store 52 out
        Site.Exec("insert into tbl_store_setting_details (StoreID,delivery_charge_constant,delivery_charge_percent,IsNotificationAllowed) values (@s,4.5,0,1)", ("@s", id));
        var cat = Site.Exec("insert into tbl_category_master (Category_Name,Title,Status,Display_Order) values (@n,'Beer',1,1)", ("@n", tag + " Beer"));
        var wine = Site.Exec("insert into tbl_category_master (Category_Name,Title,Status,Display_Order) values (@n,'Wine',1,2)", ("@n", tag + " Wine"));
        var bud = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", tag + " Bud"), ("@c", cat));
        var coors = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", tag + " Coors"), ("@c", cat));
        Site.Exec("insert into tbl_taxcode_setting (StoreID,CategoryID,TaxCode,Percentage) values (@s,@c,'BEER',10)", ("@s", id), ("@c", cat));
        var upc = new Dictionary<string, string>();
        foreach (var (name, c, b, size, price, top) in new[] { ("Bud Light", cat, bud, "6PK", 9m, 1), ("Coors Banquet", cat, coors, "12PK", 14m, 0), ("House Red", wine, 0L, "750ML", 11m, 1) })
        {
            upc[name] = Random.Shared.NextInt64(1000000000, 9999999999).ToString();
            var product = Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,Size,CategoryID,BrandID,Status) values (@u,@n,@z,@c,@b,1)",
                ("@u", upc[name]), ("@n", tag + " " + name), ("@z", size), ("@c", c), ("@b", b));
            Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,Size,RegularPrice,SalePrice,Item_Qty,Status,Is_Top_Pic) values (@s,@p,@c,@b,@u,@z,@r,@pr,20,1,@t)",
                ("@s", id), ("@p", product), ("@c", c), ("@b", b), ("@u", upc[name]), ("@z", size), ("@r", price + 1), ("@pr", price), ("@t", top));
        }
        upc["Deposit"] = "D" + tag;
        Site.Exec("insert into tbl_product_store_master (StoreID,CategoryID,Upc_Code,Size,SalePrice,RegularPrice,Item_Qty,Status,Is_VirtualItem,VirtualProductName) values (@s,@c,@u,'6PK',0.6,0.6,999,1,1,'Bottle deposit')",
            ("@s", id), ("@c", cat), ("@u", upc["Deposit"]));
        Site.Exec("insert into tbl_sizedetails (StoreID,Item_Code,Size,Active_Status) values (@s,@u,'6PK',1)", ("@s", id), ("@u", upc["Deposit"]));
        return new Shop(id, pos, tag, tag + "@store.test.local", phone, cat, bud, upc);
    }

    // The store's own admin saves its settings page (S8) with a card gateway (1 CYGNUS, 2 EPX) and a time zone.
    static async Task<HttpClient> SaveSettings(Shop shop, string gateway, string zone)
    {
        var owner = Site.StoreUser("STOREADMIN", (int)shop.Id);
        var store = await Site.LogIn(owner.email, owner.password);
        await store.Post("/Store/CreateStoreSetting", ("delivery_charge_constant", "4.5"), ("purchase_limit", "500"), ("ncust_min_order_amount", "0"), ("delivey_allowed_time_from", "09:00"),
            ("delivey_allowed_time_to", "21:00"), ("TimeZone", zone), ("PaymentGatewayType", gateway), ("PaymentGatewayUsername", "store-gw"), ("PaymentGatewayPassword", "pw"), ("isselfpickupallowed", "0"), ("Is_Recipe_Allowed", "0"));
        return store;
    }

    // A customer registered through the app; returns the customer's id and e-mail.
    static async Task<(string id, string email, string phone)> NewCustomer(long store, string path = Api)
    {
        var email = Site.Unique("cust") + "@test.local";
        var phone = "555" + Random.Shared.Next(1000000, 9999999);
        var r = await Call(path + "SaveCustomerDetails", new { Firstname = "Ann", Lastname = "Lee", Email = email, Phone = phone, Password = "pw1", DOB = "1990-05-01", StoreID = store.ToString() });
        Assert.Equal("Success", Str(r, "status"));
        return (Db("select CustomerID from tbl_customer_master where Email=@e", ("@e", email)), email, phone);
    }

    // The app's checkout: the order with its cart, In Queue until the payment call.
    static async Task<string> PlaceOrder(Shop shop, string customer, string path = Api, decimal amount = 25.5m)
    {
        var r = await Call(path + "SaveOrderDetails", new
        {
            StoreID = shop.Id.ToString(), CustomerID = customer, Order_Source_Type = "APP", total_Unit_Price = "23", total_Tax_Amount = "2.3", total_Payment_Amount = amount.ToString(),
            _objCustDetail = new { Email = "ann@test.local", Firstname = "Ann", Lastname = "Lee", Phone = "5551112222" },
            _objShipAdress = new { Address1 = "5 Elm St", City = "Chicago", State = "IL", ZipCode = "60601" },
            _ShoppingCart = new[] {
                new { UpcNumber = shop.Upc["Bud Light"], ProductName = "Bud Light", Qty = "1", unitPrice = "9", SalesPrice = "9", CategoryID = shop.Cat.ToString(), BrandID = shop.Brand.ToString() },
                new { UpcNumber = shop.Upc["Coors Banquet"], ProductName = "Coors Banquet", Qty = "1", unitPrice = "14", SalesPrice = "14", CategoryID = shop.Cat.ToString(), BrandID = "0" } }
        });
        Assert.Equal("Success", Str(r, "Status"));
        return Str(r, "OrderNumber");
    }

    static object Payment(Shop shop, string order, string type, string url = null) => new
    {
        OrderNo = order, storeID = shop.Id.ToString(), Amount = "25.5", tipAmount = "2", pamentType = type, PaymentToken = "tok_" + order,
        paymentgetwayusername = "demo", paymentgetwaypassword = "secret", envoirmentType = "TEST", firstname = "Ann", lastname = "Lee", email = "ann@test.local", phone = "5551112222", url
    };

    // The SMS alert to the store admin goes out only when the app master setting says LIVE.
    static string LiveSetting()
    {
        if (Db("select count(*) from tbl_app_master_setting") == "0") Site.Exec("insert into tbl_app_master_setting (EnvoirmentKeyValue) values ('TEST')");
        var before = Db("select EnvoirmentKeyValue from tbl_app_master_setting order by ID limit 1");
        Site.Exec("update tbl_app_master_setting set EnvoirmentKeyValue='LIVE'");
        return before;
    }

    [Fact] // C1
    public async Task CustomerRegistersLogsInEditsProfileChangesPasswordAndStoreAndDeletesAccount()
    {
        var shop = NewShop();
        var (id, email, phone) = await NewCustomer(shop.Id);
        var dup = await Call(Api + "SaveCustomerDetails", new { Firstname = "X", Lastname = "Y", Email = email, Phone = "1", Password = "p", DOB = "1990-01-01" });
        Assert.Equal("Email or Mobile Number Already Exist", Str(dup, "errorMessage"));

        var login = await Call(App + "CustomerLogin", new { Email = email, Password = "pw1", UpdateToken = "tok-login", DeviceType = "ANDROID" });
        Assert.Equal("Success", Str(login, "status"));
        Assert.Equal(id, Str(Rows(login, "_objReturn")[0], "CustomerID"));
        Assert.Equal("", Str(Rows(login, "_objReturn")[0], "Password"));

        Assert.Equal("tok-login", Db("select Device_Token from tbl_customer_master where CustomerID=@i", ("@i", id)));
        Assert.Equal("Failed", Str(await Call(Api + "CustomerLogin", new { Email = email, Password = "nope" }), "status"));

        var other = await NewCustomer(shop.Id, App);
        var taken = await Call(Api + "UpdateCustomerDetails", new { CustomerID = id, Firstname = "Anna", Lastname = "Lee", Email = other.email, Phone = phone, DOB = "1990-05-02" });
        Assert.Equal("Emaiid Exist !!", Str(taken, "errorMessage"));
        var edited = await Call(Api + "UpdateCustomerDetails", new { CustomerID = id, Firstname = "Anna", Lastname = "Lee", Email = email, Phone = phone, DOB = "1990-05-02" });
        Assert.Equal("Anna", Str(Rows(edited, "_objReturn")[0], "Firstname"));

        Assert.Equal("Your Old Password Is Wrong.", Str(await Call(Api + "ChangePassword", new { CustomerID = id, Password = "bad", NewPassword = "pw2" }), "errorMessage"));
        Assert.Equal("Success", Str(await Call(Api + "ChangePassword", new { CustomerID = id, Password = "pw1", NewPassword = "pw2" }), "status"));
        Assert.Equal("Success", Str(await Call(Api + "ChangeStore", new { CustomerID = id, StoreID = "77" }), "status"));
        Assert.Equal("77", Db("select storeid from tbl_customer_master where CustomerID=@i", ("@i", id)));
        Assert.Equal("Success", Str(await Call(Api + "CustomerLogin", new { Email = email, Password = "pw2" }), "status"));

        Assert.Equal("Success", Str(await Call(App + "DeleteCustomerDetails", new { CustomerID = id }), "status"));
        Assert.Equal("Failed", Str(await Call(Api + "CustomerLogin", new { Email = email, Password = "pw2" }), "status"));
    }

    [Fact] // C1: forgot password
    public async Task ForgotPasswordMailsANewPasswordOnlyToARegisteredEmailWithAValidKey()
    {
        var (id, email, _) = await NewCustomer(NewShop().Id);
        var wrongKey = await Call(App + "SendPasswordToMail", new { AppKey = "nope", AuthKey = "nope", Email = email });
        Assert.Equal("Invalid Request", Str(wrongKey, "errorMessage"));
        Assert.Equal("Please, Enter Your Registered Email !!", Str(await Call(Api + "SendPasswordToMail", new { Email = "nobody-" + email }), "errorMessage"));

        Assert.Equal("Success", Str(await Call(Api + "SendPasswordToMail", new { Email = email }), "status"));
        var password = Db("select password from tbl_customer_master where CustomerID=@i", ("@i", id));
        Assert.StartsWith("BZAL" + id, password);
        Assert.Contains("Forget Password", Site.MailWith("To: " + email));
        Assert.Equal("Success", Str(await Call(Api + "CustomerLogin", new { Email = email, Password = password }), "status"));
    }

    [Fact] // C2
    public async Task AppsRegisterTheirPushTokenAndNotificationPreference()
    {
        var (id, _, _) = await NewCustomer(NewShop().Id);
        var r = await Call(Api + "UpdateUsersTokenId", new { TokenType = "CUSTOMERTOKEN", ID = id, UpdateToken = "fcm-1", DeviceType = "IOS" });
        Assert.Equal("Token Updated Successfully !!", Str(r, "errorMessage"));
        Assert.Equal("fcm-1|IOS", Db("select concat(Device_Token,'|',DeviceType) from tbl_customer_master where CustomerID=@i", ("@i", id)));
        Assert.Equal("Failed", Str(await Call(Api + "UpdateUsersTokenId", new { TokenType = "OTHER", ID = id, UpdateToken = "x" }), "status"));

        var app = await Call(App + "UpdateUsersTokenId", new { CustomerID = id, UpdateToken = "fcm-2", DeviceType = "ANDROID" });
        Assert.Equal("fcm-2", Str(Rows(app, "_objReturn")[0], "UpdateToken"));
        Assert.Equal("Token Id Is Null", Str(await Call(App + "UpdateUsersTokenId", new { CustomerID = id, UpdateToken = "" }), "errorMessage"));

        var off = await Call(Api + "UpdateUsersNotification", new { CustomerID = id, NotificationFlag = "0" });
        Assert.Equal("0", Str(Rows(off, "_objReturn")[0], "NotificationFlag"));
        await Call(App + "UpdateUsersNotification", new { CustomerID = id, NotificationFlag = "1" });
        Assert.Equal("1", Db("select Notification_status from tbl_customer_master where CustomerID=@i", ("@i", id)));
    }

    [Fact] // C3
    public async Task CustomerAddsEditsListsAndDeletesDeliveryAddresses()
    {
        var (id, _, _) = await NewCustomer(NewShop().Id);
        Assert.Equal("Record Not Found !!", Str(await Call(Api + "GetShippingAddressDetail", new { Customer_id = id }), "errorMessage"));
        await Call(Api + "SaveShippingAddressDetails", new { Customer_id = id, Name = "Home", Address1 = "5 Elm St", City = "Chicago", State = "IL", ZipCode = "60601", AddressType = "HOME" });
        await Call(App + "SaveShippingAddressDetails", new { Customer_id = id, Name = "Work", Address1 = "9 Oak Ave", City = "Evanston", State = "IL", ZipCode = "60201", AddressType = "WORK" });
        var list = Rows(await Call(App + "GetShippingAddressDetail", new { Customer_id = id }), "_objReturn");
        Assert.Equal(new[] { "Home|1", "Work|2" }, list.Select(a => Str(a, "Name") + "|" + Str(a, "Shipping_No")));
        var work = Str(list[1], "ShippingID");

        await Call(Api + "SaveShippingAddressDetails", new { Customer_id = id, ShippingID = work, Name = "Office", Address1 = "10 Oak Ave", City = "Evanston", State = "IL", ZipCode = "60201", AddressType = "WORK" });
        var one = Rows(await Call(Api + "GetShippingAddressDetailWebSiteApi", new { Customer_id = id, ShippingID = work }), "_objReturn");
        Assert.Equal("Office|10 Oak Ave", Str(one.Single(), "Name") + "|" + Str(one.Single(), "Address1"));
        // another customer can neither change nor delete it
        var (stranger, _, _) = await NewCustomer(NewShop().Id);
        await Call(Api + "SaveShippingAddressDetails", new { Customer_id = stranger, ShippingID = work, Name = "Mine", Address1 = "1 Bad St", City = "X", State = "IL", ZipCode = "1", AddressType = "HOME" });
        await Call(Api + "DeleteShippingAddressDetails", new { Customer_id = stranger, ShippingID = work });
        Assert.Equal("Office|1", Db("select concat(Name,'|',Status) from tbl_customer_shipping_address where ShippingID=@w", ("@w", work)));

        Assert.Equal("Address Deleted Successully", Str(await Call(Api + "DeleteShippingAddressDetails", new { Customer_id = id, ShippingID = work }), "errorMessage"));
        Assert.Equal(new[] { "Home" }, Rows(await Call(Api + "GetShippingAddressDetail", new { Customer_id = id }), "_objReturn").Select(a => Str(a, "Name")));
    }

    [Fact] // C4
    public async Task AppFindsNearbyStoresAndReadsSettingsHoursAndAppSettings()
    {
        var shop = NewShop();
        Site.Exec("insert into tbl_coupon_master (StoreID,Coupon_No,Discount_Flat,Exp_Date_From,Exp_Date_To,Status) values (@s,'C1',5,curdate(),curdate()+interval 2 day,1),(@s,'C2',3,curdate()-interval 9 day,curdate()-interval 2 day,1)", ("@s", shop.Id));
        Site.Exec("insert into tbl_store_sale_time (StoreId,Weekday,TimeStart,TimeEnd) values (@s,2,'09:00','21:00')", ("@s", shop.Id));
        Site.Exec("insert into tbl_store_delivery_time (StoreId,Weekday,TimeStart,TimeEnd) values (@s,2,'10:00','20:00'),(@s,3,'11:00','19:00')", ("@s", shop.Id));

        Assert.Equal("Invalid Request", Str(await Call(Api + "GetStoreDetails", new { AppKey = "bad", AuthKey = "bad", Latitude = "41.9", LongiTiude = "-87.6" }), "errorMessage"));
        // the app looks for the stores near it that sell an item
        var near = Rows(await Call(Api + "GetStoreDetails", new { Latitude = "41.90", LongiTiude = "-87.63", SearchText = shop.Tag + " Bud" }), "_objReturn").Single();
        Assert.Equal(shop.Id.ToString(), Str(near, "StoreID"));
        Assert.Equal("Illinois", Str(near, "State_name"));
        Assert.InRange(double.Parse(Str(near, "Distance"), System.Globalization.CultureInfo.InvariantCulture), 1, 2);
        // the older app lists only stores that have items on sale
        Assert.Contains(Rows(await Call(App + "GetStoreDetails", new { Latitude = "41.9" }), "_objReturn"), s => Str(s, "StoreID") == shop.Id.ToString());

        var settings = Rows(await Call(App + "GetStoreSettingDetail", new { StoreID = shop.Id.ToString() }), "_objReturn").Single();
        Assert.Equal("4.50|1|" + shop.Pos, Str(settings, "delivery_charge_constant") + "|" + Str(settings, "TotalCouponCount") + "|" + Str(settings, "StoreNo"));
        Assert.Equal(new[] { "MONDAY", "TUESDAY" }, Rows(settings, "_objDeliveryTime").Select(d => Str(d, "dayname")));
        // delivery hours go out in UTC: from the store's time zone, else from US Central time
        string Utc(string zone) => TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(DateTime.Today.AddHours(10), DateTimeKind.Unspecified), TimeZoneInfo.FindSystemTimeZoneById(zone)).ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        Assert.Equal(Utc("America/Chicago"), Str(Rows(settings, "_objDeliveryTime")[0], "fromtime"));
        await SaveSettings(shop, "2", "America/New_York");
        settings = Rows(await Call(App + "GetStoreSettingDetail", new { StoreID = shop.Id.ToString() }), "_objReturn").Single();
        Assert.Equal(Utc("America/New_York"), Str(Rows(settings, "_objDeliveryTime")[0], "fromtime"));

        var hours = await Call(Api + "GetStoreOpen_ClostTime_Details", new { StoreID = shop.Id.ToString() });
        Assert.Equal("09:00-21:00", Rows(hours, "_objStoreOpenClostTimeList").Select(h => Str(h, "starttime") + "-" + Str(h, "endtime")).Single());
        Assert.Equal(2, Rows(hours, "_objDeliveryTimeList").Count);

        if (Db("select count(*) from tbl_app_master_setting") == "0") Site.Exec("insert into tbl_app_master_setting (EnvoirmentKeyValue) values ('TEST')");
        var master = await Call(Api + "GetAppMasterSettingDetails", new { });
        Assert.Equal(Db("select EnvoirmentKeyValue from tbl_app_master_setting limit 1"), Str(master, "EnvoirmentKeyValue"));
        Assert.Equal("Success", Str(master, "status"));
    }

    [Fact] // C5
    public async Task AppBrowsesHomePageCategoriesBrandsProductsSizesOffersAndSearches()
    {
        var shop = NewShop();
        Site.Exec("insert into allarel_app_offer_details (storeid,upc_code) values (@s,@u)", ("@s", shop.Id), ("@u", shop.Upc["Coors Banquet"]));
        var home = await Call(Api + "HomePageDetails", new { StoreID = shop.Id.ToString(), CustomerID = "0" });
        Assert.Equal(new[] { shop.Tag + " Beer|0", shop.Tag + " Wine|1" }, Rows(home, "_objCatMaster").Select(c => Str(c, "CategoryName") + "|" + Str(c, "NonBrandCount")));
        var bud = Rows(home, "_objTopPics").Single(i => Str(i, "UpcNumber") == shop.Upc["Bud Light"]);
        Assert.Equal("0.9", Str(bud, "TaxAmount"));
        Assert.Equal("Bottle deposit", Str(bud.GetProperty("_objVirtualItem"), "ProductName"));
        Assert.Equal(2, Rows(await Call(App + "HomePageDetails", new { StoreID = shop.Id.ToString(), onlystatus = "1" }), "_objOrderStatusList").Count(s => Str(s, "OrderStatusTitle") is "Pending" or "Delivered"));

        var cat = shop.Cat.ToString();
        Assert.Equal(new[] { shop.Tag + " Bud", shop.Tag + " Coors" }, Rows(await Call(App + "GetBrandList", new { StoreID = shop.Id.ToString(), CategoryID = cat }), "_BrandList").Select(b => Str(b, "BrandName")));
        var withItems = Rows(await Call(Api + "GetBrandListWithItems", new { StoreID = shop.Id.ToString(), CategoryID = cat, PageNo = "0" }), "_BrandList");
        Assert.Equal(shop.Tag + " Bud Light", Str(Rows(withItems[0], "_ProductList").Single(), "ProductName"));
        var products = Rows(await Call(Api + "GetProductList", new { StoreID = shop.Id.ToString(), CategoryID = cat, BrandID = shop.Brand.ToString(), PageNo = "0" }), "_objProductList");
        Assert.Equal(new[] { shop.Upc["Bud Light"] }, products.Select(p => Str(p, "UpcNumber")));
        Assert.Equal(new[] { "6PK" }, Rows(await Call(App + "GetProductSize", new { StoreID = shop.Id.ToString(), CategoryID = cat, BrandID = shop.Brand.ToString() }), "_objReturn").Select(s => Str(s, "Size")));
        Assert.Equal(new[] { shop.Upc["Coors Banquet"] }, Rows(await Call(Api + "GetOffersItemDetails", new { StoreID = shop.Id.ToString() }), "_objOffersList").Select(p => Str(p, "UpcNumber")));

        var byText = await Call(Api + "SearchItemByText", new { StoreID = shop.Id.ToString(), SearchinText = shop.Tag + " Coors", SearchType = "1", PageNo = "0", size = "", Minprice = "0", Maxprice = "0", CategoryID = "0" });
        Assert.Equal(new[] { shop.Upc["Coors Banquet"] }, Rows(byText, "_objProductList").Select(p => Str(p, "UpcNumber")));
        var byUpc = await Call(Api + "SearchItemByText", new { StoreID = shop.Id.ToString(), SearchinText = shop.Upc["House Red"], SearchType = "2", PageNo = "0" });
        Assert.Equal(shop.Tag + " House Red", Str(Rows(byUpc, "_objProductList").Single(), "ProductName"));
        var appText = await Call(App + "AppSearchItemByText", new { StoreID = shop.Id.ToString(), SearchinText = shop.Tag, SearchType = "1", PageNo = "0", size = "" });
        Assert.Equal(3, Rows(appText, "_objProductList").Count);
        Assert.Equal("11.00", Str(await Call(App + "SearchItemByBarcode", new { StoreID = shop.Id.ToString(), upcCode = shop.Upc["House Red"] }), "SalesPrice"));

        Site.Exec("update tbl_storemaster set Status=0 where StoreID=@s", ("@s", shop.Id));
        Assert.Equal("DEACTIVE", Str(await Call(Api + "HomePageDetails", new { StoreID = shop.Id.ToString() }), "status"));
    }

    [Fact] // C6
    public async Task CustomerKeepsACartAndAWishList()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        object Cart(string upc, string qty) => new { storeID = shop.Id.ToString(), customerID = id, posID = shop.Pos, upc_code = upc, qty };
        await Call(Api + "AddItemToCustomercart", Cart(shop.Upc["Bud Light"], "2"));
        await Call(Api + "AddItemToCustomercart", Cart(shop.Upc["Bud Light"], "1"));
        await Call(Api + "AddItemToCustomercart", Cart(shop.Upc["House Red"], "1"));
        await Call(Api + "UpdateQtyItemToCustomercart", Cart(shop.Upc["House Red"], "4"));
        var cart = Rows(await Call(Api + "GetCustomercartList", Cart(null, null)), "_objCartList");
        Assert.Equal(new[] { shop.Upc["Bud Light"] + "x3", shop.Upc["House Red"] + "x4" }, cart.Select(c => Str(c, "upc_code") + "x" + Str(c, "qty")));
        await Call(Api + "DeleteCustomerCartQty", Cart(shop.Upc["Bud Light"], null));
        Assert.Equal("1", Db("select count(*) from tbl_customer_cart_details where CustomerID=@c", ("@c", id)));

        var item = Db("select ProductStoreID from tbl_product_store_master where Upc_Code=@u", ("@u", shop.Upc["Coors Banquet"]));
        object Wish(string psid) => new { storeID = shop.Id.ToString(), customerID = id, posID = shop.Pos, productstoreid = psid, qty = "1" };
        await Call(Api + "AddItemToCustomerWishList", Wish(item));
        var wish = Rows(await Call(Api + "GetCustomerWishList", Wish(null)), "_objCartList");
        Assert.Equal(item, Str(wish.Single(), "productstoreid"));
        var fresh = await Call(Api + "RefreshWishList", new { StoreID = shop.Id.ToString(), _objProductList = new[] { new { UpcNumber = shop.Upc["Coors Banquet"] } } });
        Assert.Equal("14.00", Str(Rows(fresh, "_objProductList").Single(), "SalesPrice"));
        await Call(Api + "RemoveItemFromCustomerWishList", Wish(item));
        await Call(Api + "AddItemToCustomerWishList", Wish(item));
        await Call(Api + "RemoveWishListItems", Wish(null));
        Assert.Empty(Rows(await Call(Api + "GetCustomerWishList", Wish(null)), "_objCartList"));
    }

    [Fact] // C7
    public async Task CustomerChecksCouponsOffersFirstOrderPurchaseLimitsAndDeliveryCharge()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        var s = shop.Id.ToString();
        Site.Exec("insert into tbl_coupon_master (StoreID,Coupon_No,Coupon_Title,Discount_Flat,Exp_Date_From,Exp_Date_To,Min_Order_Amount,Status) values (@s,@c,'Five off',5,curdate(),curdate()+interval 3 day,10,1)", ("@s", shop.Id), ("@c", shop.Tag));
        Site.Exec("insert into tbl_store_offer_details (StoreID,TempleteID,Template_Name,Offer_No,Offer_Title,Discount_Percentage,Exp_Date_From,Exp_Date_To,Status) values (@s,1,'Percent','O1','Ten off',10,now()-interval 1 day,now()+interval 1 day,1),(@s,1,'Percent','O0','Old',10,now()-interval 9 day,now()-interval 1 day,1)", ("@s", shop.Id));

        var coupon = await Call(App + "GetCouponCodeDetails", new { StoreID = s, CouponCode = shop.Tag, CustomerID = id });
        Assert.Equal("5.00|10.00", Str(Rows(coupon, "_objReturn")[0], "DiscountFlat") + "|" + Str(Rows(coupon, "_objReturn")[0], "MinOrderAmount"));
        Assert.Equal("Please Pass The Required Parametrs.", Str(await Call(Api + "GetCouponCodeDetails", new { AppKey = (string)null, AuthKey = (string)null, StoreID = s }), "errorMessage"));
        Assert.Equal(new[] { "O1" }, Rows(await Call(Api + "GetStoreCouponOfferList", new { StoreID = s, CustomerID = id }), "_objOfferList").Select(o => Str(o, "Offer_No")));
        Assert.Equal("O1", Str(Rows(await Call(Api + "GetBirthdayOffer", new { StoreID = s, CustomerID = id }), "_objOfferList").Single(), "Offer_No"));

        Assert.Equal("0", Str(await Call(Api + "ValidateFirstOrderToStore", new { StoreID = s, CustomerID = id }), "TotalOrder"));
        var order = await PlaceOrder(shop, id);
        await Call(Api + "PaymentCard", Payment(shop, order, "CASH ON DELIVERY"));
        Assert.Equal("1", Str(await Call(Api + "ValidateFirstOrderToStore", new { StoreID = s, CustomerID = id }), "TotalOrder"));
        var limit = await Call(Api + "CheckItemSaleLimitation", new { StoreID = s, CustomerID = id, Upc_Code = shop.Upc["Bud Light"], IsOnceInday = "1", IsOnceinLife = "0" });
        Assert.Equal("1|0", Str(limit, "RespIsOnceInday") + "|" + Str(limit, "RespIsOnceinLife"));
        var bulk = await Call(Api + "CheckItemSaleTimeInBulck", new { StoreID = s, CustomerID = id, _objItemList = new[] { new { UpcNumber = shop.Upc["Bud Light"], OnceInDay = "0", OnceInLife = "1" }, new { UpcNumber = shop.Upc["House Red"], OnceInDay = "1", OnceInLife = "1" } } });
        Assert.Equal(new[] { "0|1", "0|0" }, Rows(bulk, "_objItemList").Select(i => Str(i, "RespIsOnceInday") + "|" + Str(i, "RespIsOnceinLife")));

        Assert.Equal("4.50", Str(Rows(await Call(Api + "GetDelivaryChargeDetails", new { StoreID = s }), "_objReturn")[0], "FlatAmount"));
        Assert.Equal("4.50", Str(Rows(await Call(App + "GetDelivaryChargeDetails", new { StoreID = s }), "_objReturn")[0], "FlatAmount"));
    }

    [Fact] // C8: cash on delivery
    public async Task CashOnDeliveryPlacesTheOrderTellsTheStoreAndTextsItsAdminWhenLive()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        Site.Exec("insert into tbl_mrch_login_details (StoreID,DeivceTokenID,DeviceType) values (@s,@t,'ANDROID')", ("@s", shop.Id), ("@t", "mrch-" + shop.Tag));
        Assert.StartsWith("Dear Customer", Str(await Call(Api + "SaveOrderDetails", new { StoreID = shop.Id.ToString(), CustomerID = id }), "ErrorMessage"));
        Assert.Equal("Currently Store Is UnServiceable !!", Str(await Call(App + "SaveOrderDetails", new { StoreID = "999999", CustomerID = id, Order_Source_Type = "APP" }), "ErrorMessage"));

        var order = await PlaceOrder(shop, id, App);
        Assert.StartsWith(shop.Pos + DateTime.Now.ToString("yyyyMMdd"), order);
        Assert.Equal("In Queue|2", Db("select concat(ProcessStatus,'|',(select count(*) from tbl_order_detail d where d.OrderNo=o.OrderNo)) from tbl_order_master o where OrderNo=@o", ("@o", order)));
        var before = LiveSetting();
        try
        {
            var r = await Call(Api + "PaymentCard", Payment(shop, order, "CASH ON DELIVERY"));
            Assert.Equal("Success", Str(r, "Status"));
        }
        finally { Site.Exec("update tbl_app_master_setting set EnvoirmentKeyValue=@v", ("@v", before)); }
        Assert.Equal("Pending|CASH|0|2.00", Db("select concat(ProcessStatus,'|',Payment_Type,'|',IsPayment_Completed+0,'|',Order_Tip_Amount) from tbl_order_master where OrderNo=@o", ("@o", order)));
        Assert.Equal("CASH|25.50", Db("select concat(Payment_Type,'|',Amount) from tbl_payment_details where OrderNumber=@o", ("@o", order)));
        Assert.Equal("19", Db("select Item_Qty from tbl_product_store_master where Upc_Code=@u", ("@u", shop.Upc["Bud Light"])));
        Assert.Contains(await Sent(Sms), b => b.Contains("to=1" + shop.Phone) && b.Contains(order));
        Assert.Contains(await Sent(Push), b => b.Contains("mrch-" + shop.Tag) && b.Contains(order));
        Assert.NotNull(Site.MailWith("To: " + shop.Email));
    }

    [Fact] // C8: card through the payment tunnel
    public async Task CardPaymentThroughTheTunnelIsDeclinedUntilTheGatewayApproves()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        var order = await PlaceOrder(shop, id);
        string before = null;
        try
        {
            await Approve(Tunnel, false);
            var declined = await Call(Api + "PaymentCard", Payment(shop, order, "CARD"));
            Assert.Equal("Failed|DECLINE", Str(declined, "Status") + "|" + Str(declined, "responsetext"));
            Assert.Equal("In Queue|0", Db("select concat(ProcessStatus,'|',IsPayment_Completed+0) from tbl_order_master where OrderNo=@o", ("@o", order)));
            Assert.Equal("DECLINE|0", Db("select concat(ResponseText,'|',IsSuccess) from tbl_payment_transaction_details where OrderNo=@o", ("@o", order)));

            await Approve(Tunnel, true);
            before = LiveSetting();
            var paid = await Call(Api + "PaymentCard", Payment(shop, order, "CARD"));
            Assert.Equal("Success", Str(paid, "Status"));
        }
        finally
        {
            await Approve(Tunnel, false);
            if (before != null) Site.Exec("update tbl_app_master_setting set EnvoirmentKeyValue=@v", ("@v", before));
        }
        Assert.Equal("Pending|CARD|1", Db("select concat(ProcessStatus,'|',Payment_Type,'|',IsPayment_Completed+0) from tbl_order_master where OrderNo=@o", ("@o", order)));
        Assert.Equal("SUCCESS", Db("select ResponseText from tbl_payment_transaction_details where OrderNo=@o and IsSuccess=1", ("@o", order)));
        var sent = (await Sent(Tunnel)).Where(b => b.Contains("tok_" + order)).ToList();
        Assert.Equal(2, sent.Count);
        Assert.Contains("\"amount\":\"25.5\"", sent[1]);
        Assert.Contains(await Sent(Sms), b => b.Contains(order) && b.Contains("to=1" + shop.Phone));
        Assert.NotNull(Site.MailWith("To: " + shop.Email));
    }

    [Fact] // C8: card through the gateway URL the older app sends
    public async Task CardPaymentThroughTheAppsGatewayUrlIsDeclinedUntilTheGatewayApproves()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id, App);
        var order = await PlaceOrder(shop, id, App);
        var gateway = Nmi + "/api/transact.php";
        try
        {
            await Approve(Nmi, false);
            var declined = await Call(App + "PaymentCard", Payment(shop, order, "CARD", gateway));
            Assert.Equal("Failed", Str(declined, "Status"));
            Assert.Equal("DECLINE|0", Db("select concat(ResponseText,'|',IsSuccess) from tbl_payment_transaction_details where OrderNo=@o", ("@o", order)));
            await Approve(Nmi, true);
            Assert.Equal("Success", Str(await Call(App + "PaymentCard", Payment(shop, order, "CARD", gateway)), "Status"));
        }
        finally { await Approve(Nmi, false); }
        Assert.Equal("Pending|CARD|1", Db("select concat(ProcessStatus,'|',Payment_Type,'|',IsPayment_Completed+0) from tbl_order_master where OrderNo=@o", ("@o", order)));
        Assert.Equal("CARD|25.50", Db("select concat(Payment_Type,'|',Amount) from tbl_payment_details where OrderNumber=@o", ("@o", order)));
        Assert.Equal(2, (await Sent(Nmi)).Count(b => b.Contains("encrypted_payment=tok_" + order) && b.Contains("amount=25.5")));
        Assert.NotNull(Site.MailWith("To: " + shop.Email));
    }

    [Fact] // C8: website card, billing step, saved cards
    public async Task WebsiteCardResultBillingDetailsAndSavedCardsAreKept()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        var order = await PlaceOrder(shop, id);
        var third = await Call(Api + "SaveOrderDetailsThird", new { OrderNumber = order, CustomerID = id, BillingFirstName = "Ann", BillingLastName = "Lee", BillingAddress1 = "5 Elm St", BillingCity = "Chicago", Payment_Type = "CARD", IsSuccess = "1", PaymentCardNo = "1111", ProcessorTransactionNo = "T-" + order });
        Assert.Equal("Success", Str(third, "Status"));
        Assert.Equal("Order Not Found.", Str(await Call(App + "SaveOrderDetailsThird", new { OrderNumber = "1" }), "ErrorMessage"));
        var (other, _, _) = await NewCustomer(shop.Id);
        Assert.Equal("Order Not Found.", Str(await Call(App + "SaveOrderDetailsThird", new { OrderNumber = order, CustomerID = other, BillingFirstName = "Eve" }), "ErrorMessage"));
        var web = await Site.Client().PostJson(Api + "PaymentCardWebsite", new { orderNumber = order, storeID = shop.Id.ToString(), Amount = "25.5", response_code = "100", responsetext = "SUCCESS", transactionid = "W-" + order }).Json();
        Assert.Equal("Success", Str(web, "status"));
        Assert.Equal("Ann|Pending|1", Db("select concat(Billing_First_Name,'|',ProcessStatus,'|',IsPayment_Completed+0) from tbl_order_master where OrderNo=@o", ("@o", order)));
        Assert.Equal("W-" + order, Db("select TransactonID from tbl_payment_transaction_details where OrderNo=@o and IsSuccess=1", ("@o", order)));
        Assert.Equal("1", Db("select count(*) from tbl_payment_details where OrderNumber=@o", ("@o", order)));
        var declined = await Site.Client().PostJson(Api + "PaymentCardWebsite", new { orderNumber = order, storeID = shop.Id.ToString(), Amount = "25.5", response_code = "300", responsetext = "DECLINE", transactionid = "D-" + order }).Json();
        Assert.Equal("Failed", Str(declined, "status"));


        await Call(Api + "SaveCustomerCardDetail", new { CustomerID = id, CardNo = "4111", ExpiryDate = "12/29", Cardtype = "VISA" });
        await Call(App + "SaveCustomerCardDetail", new { CustomerID = id, CardNo = "5500", ExpiryDate = "01/30", Cardtype = "MC" });
        var cards = Rows(await Call(Api + "GetCustomerCardDetail", new { CustomerID = id }), "_objReturn");
        var visa = Str(cards[0], "CardID");
        Assert.Equal("Card Detailed Updated Successfully", Str(await Call(Api + "SaveCustomerCardDetail", new { CustomerID = id, CardID = visa, CardNo = "4111", ExpiryDate = "12/31", Cardtype = "AMEX" }), "errorMessage"));
        await Call(App + "DeleteCustomerCardDetail", new { CardID = Str(cards[1], "CardID") });
        var left = Rows(await Call(App + "GetCustomerCardDetail", new { CustomerID = id }), "_objReturn").Single();
        Assert.Equal("AMEX|12/31", Str(left, "Cardtype") + "|" + Str(left, "ExpiryDate"));
        var stranger = await Call(Api + "GetCustomerCardDetail", new { AppKey = "nope", AuthKey = "nope", CustomerID = id });
        Assert.Equal("Failed", Str(stranger, "status"));
        Assert.Empty(Rows(stranger, "_objReturn"));
    }

    [Fact] // S19 -> C7: a birthday offer is offered until the customer has used it that day
    public async Task BirthdayOfferIsNotOfferedAgainOnceUsedThatDay()
    {
        var shop = NewShop();
        var owner = Site.StoreUser("STOREADMIN", (int)shop.Id);
        var store = await Site.LogIn(owner.email, owner.password);
        var template = (await store.Post("/RaltetiaOffers/GetTempletedetils").Json()).GetProperty("_objtemp").EnumerateArray().Single(t => Str(t, "tempname") == "Birthday offer");
        await store.Post("/RaltetiaOffers/CreateOffer", ("TempleteID", Str(template, "tempid")), ("Offer_No", "BDAY"), ("Offer_Title", "Happy birthday"), ("Discount_Flat", "3"),
            ("Exp_Date_From", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("Exp_Date_To", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")), ("Is_Birthday_Offer", "1"));
        await store.Post("/RaltetiaOffers/CreateOffer", ("TempleteID", "1"), ("Offer_No", "FLAT"), ("Offer_Title", "Two off"), ("Discount_Flat", "2"),
            ("Exp_Date_From", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("Exp_Date_To", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")), ("Is_Birthday_Offer", "0"));
        var email = Site.Unique("bday") + "@test.local";
        await Call(Api + "SaveCustomerDetails", new { Firstname = "Bea", Lastname = "Day", Email = email, Phone = "555" + Random.Shared.Next(1000000, 9999999), Password = "pw1", DOB = DateTime.Today.AddYears(-30).ToString("yyyy-MM-dd"), StoreID = shop.Id.ToString() });
        var id = Db("select CustomerID from tbl_customer_master where Email=@e", ("@e", email));
        Task<JsonElement> Offers() => Call(Api + "GetStoreCouponOfferList", new { StoreID = shop.Id.ToString(), CustomerID = id });

        var offer = Rows(await Offers(), "_objBirthdayOfferList").Single();
        var order = await Call(Api + "SaveOrderDetails", new
        {
            StoreID = shop.Id.ToString(), CustomerID = id, Order_Source_Type = "APP", total_Unit_Price = "9", total_Payment_Amount = "6", offerTotalAmount = "3",
            _objCustDetail = new { Email = email, Firstname = "Bea", Lastname = "Day", Phone = "5551112222" },
            _objShipAdress = new { Address1 = "5 Elm St", City = "Chicago", State = "IL", ZipCode = "60601" },
            _ShoppingCart = new[] { new { UpcNumber = shop.Upc["Bud Light"], ProductName = "Bud Light", Qty = "1", SalesPrice = "9", CategoryID = shop.Cat.ToString(), BrandID = shop.Brand.ToString() } },
            _objOrderOfferDetails = new[] { new { OfferID = Str(offer, "OfferID"), TempleteID = Str(offer, "TempleteID"), Offer_No = "BDAY", Offer_Title = "Happy birthday", Discount_Flat = "3", Max_Order = "1", Exp_Date_From = Str(offer, "Exp_Date_From"), Exp_Date_To = Str(offer, "Exp_Date_To"), Total_Offer_Amount = "3" } }
        });
        await Call(Api + "PaymentCard", new { OrderNo = Str(order, "OrderNumber"), storeID = shop.Id.ToString(), Amount = "6", tipAmount = "0", pamentType = "CASH ON DELIVERY" });
        var seen = await Call("/api/AllarelApi/MrchGetOrderDetail", new { StoreID = shop.Id.ToString(), OrderNumber = Str(order, "OrderNumber") }); // M2: the merchant sees the offer as applied
        Assert.Equal("1", Str(Rows(seen, "_objOrderOfferDetails").Single(), "Max_Order"));
        var after = await Offers(); // the store's other offers are still offered
        Assert.Equal("Success|FLAT|0", Str(after, "status") + "|" + Str(Rows(after, "_objOfferList").Single(), "Offer_No") + "|" + Rows(after, "_objBirthdayOfferList").Count);
    }

    [Fact] // S8 -> A2, S2, M2, C9: the gateway the store chose on its settings page refunds rejected and cancelled card orders
    public async Task CardOrdersAreRefundedThroughTheGatewayTheStoreSavedWhenRejectedOrCancelled()
    {
        var shop = NewShop();
        var store = await SaveSettings(shop, "1", "America/New_York");
        Assert.Equal("CYGNUS|America/New_York", Db("select concat(PaymentGatewayType,'|',Time_Zone) from tbl_store_setting_details where StoreID=@s", ("@s", shop.Id)));
        var (id, _, _) = await NewCustomer(shop.Id);
        var orders = new List<string>();
        try
        {
            await Approve(Tunnel, true);
            for (int i = 0; i < 5; i++)
            {
                orders.Add(await PlaceOrder(shop, id));
                Assert.Equal("Success", Str(await Call(Api + "PaymentCard", Payment(shop, orders[i], "CARD")), "Status"));
            }
            Assert.Equal("Success", Str(await (await Site.LogIn("admin@allarel.local", "admin123")).Post("/AdminArea/RejectOrder", ("OrderNo", orders[0]), ("ReasonForReject", "x")).Json(), "Status"));
            Assert.Equal("Success", Str(await store.Post("/Store/RejectOrder", ("OrderNo", orders[1]), ("ReasonForReject", "x")).Json(), "Status"));
            Assert.Equal("Ok", Str(await Call("/api/AllarelApi/MrchRejectOrderDetail", new { StoreID = shop.Id.ToString(), OrderNumber = orders[2], ReasonForReject = "x" }), "status"));
            Assert.Equal("Your Order Has Been Cancelled Successfully.", Str(await Call(Api + "CancelCustomerOrderDetail", new { CustomerID = id, OrderNumber = orders[3] }), "ErrorMessage"));
        }
        finally { await Approve(Tunnel, false); }
        // a refund the gateway declines leaves the merchant's order as it was
        Assert.Equal("Failed", Str(await Call("/api/AllarelApi/MrchRejectOrderDetail", new { StoreID = shop.Id.ToString(), OrderNumber = orders[4], ReasonForReject = "x" }), "status"));
        Assert.Equal("Not Accept,Not Accept,Not Accept,Cancelled,Pending", string.Join(",", orders.Select(o => Db("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", o)))));
        var refunds = (await Sent(Tunnel)).Where(b => b.Contains("\"refund\"")).ToList();
        // the TEST environment refunds with the seeded test login, the merchant app with the store's own
        foreach (var (o, user) in orders.Zip(new[] { "allarel-test", "allarel-test", "store-gw", "allarel-test" }))
            Assert.Contains(refunds, b => b.Contains("\"username\":\"" + user + "\"") && b.Contains(Db("select TransactonID from tbl_payment_transaction_details where OrderNo=@o and IsSuccess=1 limit 1", ("@o", o))));
    }

    [Fact] // C9
    public async Task CustomerReadsOrderHistoryCancelsAnOrderAndRatesTheStore()
    {
        var shop = NewShop();
        var (id, _, _) = await NewCustomer(shop.Id);
        var first = await PlaceOrder(shop, id);
        await Call(Api + "PaymentCard", Payment(shop, first, "CASH ON DELIVERY"));
        var second = await PlaceOrder(shop, id);
        await Call(Api + "PaymentCard", Payment(shop, second, "CASH ON DELIVERY"));

        var history = await Call(Api + "GetCustomerOrderHistory", new { StoreID = shop.Id.ToString(), CustomerID = id });
        Assert.Equal(new[] { second, first }.OrderBy(x => x), Rows(history, "_objReturn").Select(o => Str(o, "OrderNumber")).OrderBy(x => x));
        var detail = await Call(Api + "GetCustomerOrderHistoryDetail", new { CustomerID = id, OrderNumber = first });
        Assert.Equal("Pending|CASH|" + shop.Tag + " Liquors", Str(detail, "ProcessStatus") + "|" + Str(detail, "Payment_Type") + "|" + Str(detail, "StoreName"));
        Assert.Equal("Please Pass The Required Parametrs.", Str(await Call(Api + "GetCustomerOrderHistoryDetail", new { CustomerID = id }), "errorMessage"));

        var cancelled = await Call(Api + "CancelCustomerOrderDetail", new { CustomerID = id, OrderNumber = first });
        Assert.Equal("Your Order Has Been Cancelled Successfully.", Str(cancelled, "ErrorMessage"));
        Assert.Equal("Cancelled|19", Db("select concat(o.ProcessStatus,'|',p.Item_Qty) from tbl_order_master o, tbl_product_store_master p where o.OrderNo=@o and p.Upc_Code=@u", ("@o", first), ("@u", shop.Upc["Bud Light"])));
        Assert.Equal("This Order Is Already Cancelled.", Str(await Call(Api + "CancelCustomerOrderDetailWebsite", new { CustomerID = id, OrderNumber = first }), "ErrorMessage"));
        Assert.Equal("Order Not Found.", Str(await Call(Api + "CancelCustomerOrderDetailWebsite", new { CustomerID = "0", OrderNumber = second }), "ErrorMessage"));

        await Call(Api + "ReviewByCustomer", new { StoreID = shop.Id.ToString(), ReviewByName = "Ann", UpcCode = shop.Upc["Bud Light"], Rating = "4", ReviewDetail = "Cold" });
        await Call(App + "ReviewByCustomer", new { StoreID = shop.Id.ToString(), ReviewByName = "Ann", UpcCode = shop.Upc["House Red"], Rating = "5", ReviewDetail = "Nice" });
        Assert.Equal("2", Db("select count(*) from tbl_store_item_review_detail where StoreID=@s", ("@s", shop.Id)));
        foreach (var (o, points) in new[] { (first, "5"), (second, "2") })
            Assert.Equal("Success", Str(await Site.Client().PostJson(Api + "RatingDetails", new { StoreID = shop.Id.ToString(), CustomerID = id, OrderNo = o, StoreRatingPoint = points, DelivaryBoyRatingPoint = "0", DelivaryBoID = "0" }).Json(), "Status"));
        Assert.Equal("3.50|2", Db("select concat(Total_Rating,'|',No_Of_Rating) from tbl_storemaster where StoreID=@s", ("@s", shop.Id)));
    }

    [Fact] // C10
    public async Task CustomerBuysAGiftCardForAnotherCustomerWhoSeesItOncePaid()
    {
        var shop = NewShop();
        var (sender, _, _) = await NewCustomer(shop.Id);
        var receiver = await NewCustomer(shop.Id);
        Site.Exec("update tbl_customer_master set Device_Token=@t, DeviceType='ANDROID' where CustomerID=@c", ("@t", "gift-" + shop.Tag), ("@c", receiver.id));
        var card = Site.Exec("insert into gift_card_master (Title,Descriptaion,Image,Amount,StoreID,ExpireDay,IsLifeTime,IsExpire,IsActive,Create_Date) values (@t,'For you','g.png',25,@s,'30','0','0',1,now())", ("@t", shop.Tag + " Gift"), ("@s", shop.Id));
        Site.Exec("insert into gift_card_master (Title,Amount,StoreID,IsActive,Create_Date) values (@t,50,@s,0,now())", ("@t", shop.Tag + " Off"), ("@s", shop.Id));

        var cards = Rows(await Call(Api + "GetAllGiftCardForStore", new { StoreID = shop.Id.ToString() }), "objGiftCardList").Where(c => Str(c, "Title").StartsWith(shop.Tag));
        Assert.Equal(new[] { shop.Tag + " Gift" }, cards.Select(c => Str(c, "Title")));
        Assert.Equal("For you", Str((await Call(Api + "GetGiftCardById", new { GiftCardID = card.ToString() })).GetProperty("objGiftCard"), "Description"));
        Assert.Equal("Receiver Does Not Exists !!", Str(await Call(Api + "CheckReceiverExists", new { CustomerMobile = "000" }), "ErrorMessage"));
        Assert.Equal(receiver.id, Str(await Call(Api + "CheckReceiverExists", new { CustomerMobile = receiver.phone }), "CustomerRecvID"));

        // a store with the same POS id already has today's first order number: the gift-card order is saved under the next one
        var twin = Site.Exec("insert into tbl_storemaster (StoreName,POSID,Status,Latitude,Longititude) values ('Twin',@p,1,39.8,-89.64)", ("@p", shop.Pos));
        await PlaceOrder(shop with { Id = twin }, sender);
        var placed = await Call(Api + "SaveGiftCardOrderDetails", new
        {
            StoreID = shop.Id.ToString(), CustomerID = sender, Order_Source_Type = "APP", total_Unit_Price = "25", total_Payment_Amount = "25", DeivceToken = "tok", DeviceType = "ANDROID",
            _objCustDetail = new { Email = "ann@test.local", Firstname = "Ann", Lastname = "Lee", Phone = "5551112222" },
            _objGiftCardOrderDetail = new { GiftCardId = card.ToString(), SendCustomerID = sender, GiftCard_Amout = "25", CustomerRecvID = receiver.id, Recever_Mobile_Number = receiver.phone, IsLifeTime = "0", ExpireDay = "30" }
        });
        var order = Str(placed, "OrderNumber");
        Assert.Equal("In Queue|GIFTCARD", Db("select concat(ProcessStatus,'|',Order_Detail_Type) from tbl_order_master where OrderNo=@o", ("@o", order)));
        object Receiver = new { Recever_Mobile_Number = receiver.phone, StoreId = shop.Id.ToString(), GiftCardId = card.ToString() };
        Assert.Equal("Record Not Found", Str(await Call(Api + "GetGiftCardForReceiver", Receiver), "ErrorMessage"));

        try
        {
            await Approve(Tunnel, true);
            var pay = new { OrderNo = order, storeID = shop.Id.ToString(), Amount = "25", pamentType = "CARD", PaymentToken = "tok_" + order, paymentgetwayusername = "demo", paymentgetwaypassword = "secret", envoirmentType = "TEST", Order_Detail_Type = "GIFTCARD", CustomerRecvID = receiver.id };
            Assert.Equal("Success", Str(await Call(Api + "PaymentCard", pay), "Status"));
        }
        finally { await Approve(Tunnel, false); }
        Assert.Equal("Delivered|1", Db("select concat(o.ProcessStatus,'|',g.Is_Payment_Done) from tbl_order_master o join gift_card_order_details g on g.OrderNo=o.OrderNo where o.OrderNo=@o", ("@o", order)));
        Assert.Contains(await Sent(Push), b => b.Contains("gift-" + shop.Tag) && b.Contains("Gift Card"));

        var received = await Call(Api + "GetGiftCardForReceiver", Receiver);
        Assert.Equal("25", Str(received, "GiftCardWalletAmount"));
        Assert.Equal("Ann Lee|" + order, Str(Rows(received, "objGiftCardList").Single(), "SenderName") + "|" + Str(Rows(received, "objGiftCardList").Single(), "SenderOrderNo"));
        Assert.Equal(shop.Tag + " Gift", Str((await Call(Api + "GetGiftCardForReceiverById", Receiver)).GetProperty("objReceiverGiftCard"), "Title"));
    }

    [Fact] // C11
    public async Task CustomerReadsRecipesWritesToTheStoreAndTheAppLogsPageViews()
    {
        var shop = NewShop();
        var (id, email, _) = await NewCustomer(shop.Id);
        var shandy = Site.Exec("insert into recipe_master (RecipesTitle,Ingredients,Instrucation,CategoyID,Create_Date) values ('Shandy','beer,lemonade','Mix',@c,now())", ("@c", shop.Cat));
        var cocktail = Site.Exec("insert into recipe_master (RecipesTitle,Ingredients,Instrucation,CategoyID,Create_Date) values ('Black Velvet','stout,wine','Layer',@c,now())", ("@c", shop.Cat));
        Site.Exec("insert into recipe_store_list_details (RecipeID,storeid) values (@r,@s)", ("@r", shandy), ("@s", shop.Id));
        var cats = Rows(await Call(Api + "GetRecipe_CategoryList", new { StoreID = shop.Id.ToString() }), "_objRecipeCategoryList");
        Assert.Equal(new[] { shop.Tag + " Beer" }, cats.Select(c => Str(c, "RecipeCatName")));
        var list = Rows(await Call(Api + "Get_RecipeRecord_For_CustomerApp", new { StoreID = shop.Id.ToString(), RecipeCatID = shop.Cat.ToString() }), "_objRecipeListApp");
        Assert.Equal(new[] { "Shandy" }, list.Select(r => Str(r, "RecipesTitle")));
        var one = Rows(await Call(Api + "Get_RecipeDetails_For_CustomerApp", new { RecipeCatID = shop.Cat.ToString(), RecipesID = cocktail.ToString() }), "_objRecipeListApp").Single();
        Assert.Equal(new[] { "stout", "wine" }, Rows(one, "_objIndList").Select(i => Str(i, "Ingredient")));
        Assert.Equal("Failed", Str(await Call(Api + "GetRecipe_CategoryList", new { StoreID = "0" }), "Status"));

        var wrote = await Call(Api + "WriteUsDetails", new { StoreID = shop.Id.ToString(), CustomerID = id, Subject = shop.Tag, Content = "More cider please" });
        Assert.Equal("Your message has been sent. Thank you.", Str(wrote, "errorMessage"));
        Assert.Equal("More cider please", Db("select Content from tbl_write_us_details where Subject=@s", ("@s", shop.Tag)));
        await Call(Api + "SendMailFrom", new { StoreID = shop.Id.ToString(), To = shop.Email, Email = email, First_Name = "Ann", Last_Name = "Lee", Message = "Hello", Phone = "555" });
        Assert.Contains("Send Message", Site.MailWith("To: " + shop.Email));
        Assert.Equal("Please Pass Required Parameter.", Str(await Call(Api + "SendMailFrom", new { StoreID = "", To = shop.Email }), "errorMessage"));

        await Call(Api + "SaveAppLogDetail", new { StoreID = shop.Id.ToString(), CustomerID = id, Page = "HOME", CategoryID = "0", BrandID = "0", ProductID = "0" });
        await Call(App + "SaveAppLogDetail", new { StoreID = shop.Id.ToString(), CustomerID = id, Page = "CART", CategoryID = shop.Cat.ToString(), BrandID = "0", ProductID = "0" });
        Assert.Equal("HOME,CART", Db("select group_concat(Page order by LogID) from tbl_app_log_details where CustomerID=@c", ("@c", id)));
    }
}
