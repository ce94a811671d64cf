using System.Net;
using System.Text.Json;

namespace Allarel.Tests;

// Store panel set-up: users and rights (S5), profile (S6), tax codes (S7), settings (S8), hours (S9), delivery boys (S10),
// their wallet (S11), products (S12), bulk stock / on-sale (S13), new items (S14), bulk prices (S16), virtual items (S17),
// coupons (S18), offers (S19), recipes (S20) and banners (S22).
public class StorePanelSetupTests
{
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
    static string ImagesDir => Path.Combine(Path.GetDirectoryName(Site.MailDir.TrimEnd('/'))!, "..", "Images");

    // A store of its own and one of its users, logged in.
    static async Task<(HttpClient c, long store, long user)> Store()
    {
        var store = Site.Exec("insert into tbl_storemaster (StoreName,Status,CreateDate,Latitude,Longititude) values (@n,1,now(),39.8,-89.64)", ("@n", Site.Unique("Store ")));
        var (email, pw, uid) = Site.StoreUser("STOREUSER", (int)store);
        return (await Site.LogIn(email, pw), store, uid);
    }

    static Task<JsonElement> Json(HttpClient c, string path, params (string, string)[] form) => c.Post(path, form).Json();
    static async Task<string> Get(HttpClient c, string path) => await (await c.GetAsync(path)).Content.ReadAsStringAsync();
    static async Task<string> Page(HttpClient c, string path, params (string, string)[] form) => await (await c.Post(path, form)).Content.ReadAsStringAsync();
    static string S(JsonElement e, string name) => e.GetProperty(name).ToString();
    static string One(string sql, params (string, object)[] args) => Convert.ToString(Site.Scalar(sql, args));

    static long Category() => Site.Exec("insert into tbl_category_master (Category_Name,Status) values (@n,1)", ("@n", Site.Unique("Cat")));
    static long Brand(long cat) => Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", Site.Unique("Brand")), ("@c", cat));
    static long Product(string upc, long cat, long brand, string size = "") =>
        Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,CategoryID,BrandID,Size,Status) values (@u,@n,@c,@b,@s,1)",
            ("@u", upc), ("@n", "Item " + upc), ("@c", cat), ("@b", brand), ("@s", size));
    static long Stocked(long store, long product, long cat, long brand, string upc, int qty = 10, decimal price = 9) =>
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,SalePrice,Item_Qty,Status) values (@s,@p,@c,@b,@u,@pr,@q,1)",
            ("@s", store), ("@p", product), ("@c", cat), ("@b", brand), ("@u", upc), ("@pr", price), ("@q", qty));

    [Fact]
    public async Task S5_store_adds_users_switches_them_off_and_grants_menu_rights()
    {
        var (c, store, _) = await Store();
        var email = Site.Unique("clerk") + "@test.local";
        var user = new[] { ("UserID", "0"), ("fname", "Clerk"), ("lname", "One"), ("email", email), ("password", "pw9"), ("phone", "555"), ("address", "1 Road"), ("city", "Town"), ("state", "3") };
        var form = new MultipartFormDataContent { { new ByteArrayContent(Png), "ProfileimgUpload", "me.png" } };
        foreach (var (k, v) in user) form.Add(new StringContent(v), k);
        Assert.Equal("Record Saved Successfully !!", S(JsonDocument.Parse(await (await c.PostAsync("/Store/CreateUser", form)).Content.ReadAsStringAsync()).RootElement, "errorMessage"));
        Assert.Equal("Record Not Saved !!", S(await Json(c, "/Store/CreateUser", user), "errorMessage"));
        var uid = One("select UserID from tbl_user_master where EmailID=@e and StoreID=@s and UserType='STOREUSER'", ("@e", email), ("@s", store));
        Assert.True(File.Exists(Path.Combine(ImagesDir, "StoreUserProfile", One("select ProfileImagePath from tbl_user_master where UserID=@u", ("@u", uid)))));
        Assert.Contains(email, await Page(c, "/Store/UserTable"));
        Assert.Contains("name=\"fname\"", await Get(c, "/Store/StoreUser"));

        await Json(c, "/Store/ActiveDeactiveUser", ("strID", uid), ("strstsID", "0"), ("strFID", "2"));
        Assert.Equal("0", One("select Status from tbl_user_master where UserID=@u", ("@u", uid)));

        var menu = (await Json(c, "/Store/GetAllMenu", ("userid", uid))).GetProperty("ListUserRights").EnumerateArray().Last();
        var id = S(menu, "Id");
        Assert.Equal("Success", S(await Json(c, "/Store/UpdateRights", ("ListUserRights[0].Id", id), ("ListUserRights[0].User", uid)), "status"));
        Assert.Contains("," + uid + ",", "," + One("select UserId from user_rights where Id=@i", ("@i", id)));
        await Json(c, "/Store/UpdateRights", ("ListUserRights[0].Id", id), ("ListUserRights[0].User", uid + ":remove"));
        Assert.DoesNotContain("," + uid + ",", "," + One("select UserId from user_rights where Id=@i", ("@i", id)));
    }

    [Fact]
    public async Task S6_store_user_edits_own_profile_store_profile_and_password()
    {
        var (c, store, uid) = await Store();
        Assert.Contains("name=\"StoreName\"", await Get(c, "/Store/StoreProfile"));
        var r = await Json(c, "/Store/updatestoreProfile", ("UserID", uid.ToString()), ("FirstName", "Pat"), ("LastName", "Lee"), ("EmailID", "pat@test.local"), ("PhoneNo", "777"), ("Address", "A"), ("City", "C"), ("State", "5"));
        Assert.Equal("Success", S(r, "status"));
        Assert.Equal("Pat|777|5", One("select concat(FirstName,'|',PhoneNo,'|',StateID) from tbl_user_master where UserID=@u", ("@u", uid)));
        Assert.Contains("value=\"Pat\"", await Page(c, "/Store/StoreProfiletable"));

        await Json(c, "/Store/updatestoreDetailProfile", ("StoreName", "Corner Liquors"), ("Address1", "9 Main"), ("City", "Austin"), ("StateID", "44"), ("ZipCode", "73301"), ("EmailID", "s@x.local"), ("MobileNumber", "99"), ("Latitude", "30.2"), ("Longititude", "-97.7"));
        Assert.Equal("Corner Liquors|Austin|44", One("select concat(StoreName,'|',City,'|',stateid) from tbl_storemaster where StoreID=@s", ("@s", store)));
        Assert.Contains("Corner Liquors", await Page(c, "/Store/StoreDetailsProfile"));

        Assert.Equal("Your Old Password Is Not Matched !!", S(await Json(c, "/Store/changepassword", ("oldpassword", "nope"), ("newpassword", "x")), "ErrorMsg"));
        Assert.Equal("Success", S(await Json(c, "/Store/changepassword", ("oldpassword", "pw123"), ("newpassword", "new456")), "Status"));
        Assert.Equal("new456", One("select Password from tbl_user_master where UserID=@u", ("@u", uid)));
        Assert.Contains("newpassword", await Page(c, "/Store/StoreUserpasswordtable"));
    }

    [Fact]
    public async Task S7_tax_codes_and_category_settings_and_their_rules()
    {
        var (c, store, _) = await Store();
        var cat = Category();
        Assert.Equal("Success", S(await Json(c, "/Store/CreateTaxCode", ("ID", "0"), ("taxcode", "VAT"), ("percentage", "7.5"), ("description", "state")), "status"));
        Assert.Equal("Duplicate Record Not Saved!!", S(await Json(c, "/Store/CreateTaxCode", ("ID", "0"), ("taxcode", "VAT"), ("percentage", "8"), ("description", "")), "errorMessage"));
        Assert.Equal("Error", S(await Json(c, "/Store/CreateTaxCode", ("ID", "0"), ("taxcode", "NOPCT"), ("percentage", ""), ("description", "")), "status"));
        var tax = One("select ID from tbl_taxcode_master where StoreID=@s and TaxCode='VAT'", ("@s", store));
        await Json(c, "/Store/CreateTaxCode", ("ID", tax), ("taxcode", "VAT"), ("percentage", "8.25"), ("description", "state"));
        Assert.Equal("8.250", One("select Percentage from tbl_taxcode_master where ID=@i", ("@i", tax)));
        var codes = await Page(c, "/Store/TaxCodeTemp");
        Assert.Contains("value=\"VAT\"", codes);
        Assert.Contains("name=\"description\" value=\"state\"", codes);

        Assert.Equal("Success", S(await Json(c, "/Store/CreateTaxCodeSetting", ("ID", "0"), ("Category", cat.ToString()), ("taxcode", tax)), "status"));
        Assert.Equal("Failed", S(await Json(c, "/Store/CreateTaxCodeSetting", ("ID", "0"), ("Category", cat.ToString()), ("taxcode", tax)), "status"));
        var setting = One("select ID from tbl_taxcode_setting where StoreID=@s and CategoryID=@c", ("@s", store), ("@c", cat));
        Assert.Equal("VAT|8.250", One("select concat(TaxCode,'|',Percentage) from tbl_taxcode_setting where ID=@i", ("@i", setting)));
        Assert.Contains("8.25", await Page(c, "/Store/TaxCodeSetting", ("form", "")));

        Assert.Equal("Failed", S(await Json(c, "/Store/DeleteTaxCode", ("id", tax)), "status"));
        await Json(c, "/Store/DeleteTaxCodeSetting", ("id", setting));
        Assert.Equal("Success", S(await Json(c, "/Store/DeleteTaxCode", ("id", tax)), "status"));
        Assert.Equal("0", One("select count(*) from tbl_taxcode_master where StoreID=@s", ("@s", store)));
    }

    [Fact]
    public async Task S8_store_settings_are_created_then_updated()
    {
        var (c, store, _) = await Store();
        (string, string)[] Form(string charge, string percent, string cod, string gateway) => new[] { ("StoreDetailsID", ""), ("delivery_charge_constant", charge), ("delivery_charge_percent", percent), ("delivery_miles_allowed", "10"),
            ("delivey_allowed_time_from", "09:00"), ("delivey_allowed_time_to", "21:00"), ("delivery_setup_minutes", "30"), ("purchase_limit", "500"), ("ncust_min_order_amount", "15"),
            ("iscodallowed", cod), ("isselfpickupallowed", "0"), ("Is_Recipe_Allowed", "1"), ("StorePaymentKey", "key-" + charge), ("PaymentGatewayType", gateway),
            ("Cust_Nbr", "9001"), ("Dba_Nbr", "2"), ("Merch_Nbr", "900300"), ("Terminal_Nbr", "21"), ("Mac_Address", "AA:BB"), ("TimeZone", "America/Denver") };
        await c.Post("/Store/CreateStoreSetting", Form("5", "2", "1", "1"));
        Assert.Equal("5.00|1|CYGNUS|America/Denver", One("select concat(delivery_charge_constant,'|',IsCodAllowed,'|',PaymentGatewayType,'|',Time_Zone) from tbl_store_setting_details where StoreID=@s", ("@s", store)));
        await c.Post("/Store/CreateStoreSetting", Form("7.5", "3", "0", "2"));
        Assert.Equal("1|7.50|3.00|0|key-7.5|EPX|9001|2|900300|21", One("select concat_ws('|',count(*),max(delivery_charge_constant),max(delivery_charge_percent),max(IsCodAllowed),max(PaymentGetwayKey),max(PaymentGatewayType),max(CUST_NBR),max(DBA_NBR),max(MERCH_NBR),max(TERMINAL_NBR)) from tbl_store_setting_details where StoreID=@s", ("@s", store)));
        var page = await Get(c, "/Store/StoreSetting");
        Assert.Contains("name=\"delivery_charge_constant\" value=\"7.50\"", page);
        Assert.Contains("value=\"09:00\"", page);
        Assert.Contains("<option value=\"2\" selected", page);
        Assert.Contains("<option value=\"America/Denver\" selected", page);
    }

    [Fact]
    public async Task S9_opening_delivery_and_category_sale_hours_replace_the_old_ones()
    {
        var (c, store, _) = await Store();
        var cat = Category().ToString();
        (string, string)[] Days(params (int day, string from, string to)[] d) =>
            d.SelectMany((x, i) => new[] { ($"objSaleTimeList[{i}].weekday", x.day.ToString()), ($"objSaleTimeList[{i}].starttime", x.from), ($"objSaleTimeList[{i}].endtime", x.to) }).ToArray();

        Assert.Equal("Success", S(await Json(c, "/Store/SaveStoreTime", Days((2, "09:00", "18:00"), (3, "00:00", "00:00"))), "status"));
        await Json(c, "/Store/SaveStoreTime", Days((2, "10:00", "19:00"), (7, "12:00", "16:00")));
        var open = (await Json(c, "/Store/GetStoreTime")).EnumerateArray().Select(x => S(x, "weekday") + S(x, "starttime")).ToList();
        Assert.Equal(new[] { "210:00", "712:00" }, open);

        await Json(c, "/Store/SaveStoreDeliveryTime", Days((1, "11:00", "17:00")));
        Assert.Equal("1|11:00|17:00", One("select concat(Weekday,'|',TimeStart,'|',TimeEnd) from tbl_store_delivery_time where StoreId=@s", ("@s", store)));

        await Json(c, "/Store/SaveSaleTime", Days((6, "12:00", "20:00"), (1, "00:00", "00:00")).Append(("catid", cat)).ToArray());
        var sale = (await Json(c, "/Store/GetSaleTime", ("catid", cat))).EnumerateArray().Single();
        Assert.Equal("6 12:00 20:00", $"{S(sale, "weekday")} {S(sale, "starttime")} {S(sale, "endtime")}");
        Assert.Contains("GetStoreDeliveryTime", await Get(c, "/Store/StoreTimings"));
        Assert.Contains("<option value=\"" + cat + "\"", await Get(c, "/Store/SetSaleTime"));
    }

    [Fact]
    public async Task S10_delivery_boys_are_added_edited_approved_and_deleted()
    {
        var (c, store, _) = await Store();
        var phone = Random.Shared.NextInt64(1000000000, 9999999999).ToString();
        var boy = new[] { ("DeliveryBoyID", "0"), ("fname", "Dan"), ("lname", "Dee"), ("email", "dan@test.local"), ("phone", phone), ("address", "a"), ("city", "c"), ("state", "TX"), ("payt", "0") };
        Assert.Equal("Success", S(await Json(c, "/Store/Create", boy), "status"));
        Assert.Equal("Delivery boy phone number already exists", S(await Json(c, "/Store/Create", boy), "errorMessage"));
        var id = One("select DeliveryBoyID from tbl_deliveryboy_detail where StoreID=@s", ("@s", store));
        Assert.Contains(phone, await Page(c, "/Store/DeliveryBoyTable"));
        Assert.Contains("name=\"payt\"", await Get(c, "/Store/DeliveryBoyHome"));

        await Json(c, "/Store/Edit", ("DeliveryBoyID", id), ("fname", "Danny"), ("lname", "Dee"), ("phone", phone), ("address", "b"), ("city", "c"), ("state", "TX"), ("payt", "0"));
        await Json(c, "/Store/ActiveDeactiveDeliveryBoy", ("strID", id), ("strstsID", "0"), ("strFID", "2"));
        await Json(c, "/Store/ActiveDeactiveDeliveryBoy", ("strID", id), ("strstsID", "0"), ("strFID", "1"));
        Assert.Equal("Danny|b|0|0", One("select concat(FirstName,'|',Address,'|',IsAproved,'|',IsActive) from tbl_deliveryboy_detail where DeliveryBoyID=@i", ("@i", id)));
        Assert.Equal("Success", S(await Json(c, "/Store/DeleteItem", ("strRowID", id)), "status"));
        Assert.Equal("0", One("select count(*) from tbl_deliveryboy_detail where StoreID=@s", ("@s", store)));
    }

    [Fact]
    public async Task S11_wallet_lists_delivered_orders_and_marks_them_paid()
    {
        var (c, store, uid) = await Store();
        var boy = Site.Exec("insert into tbl_deliveryboy_detail (StoreID,FirstName,LastName,PhoneNo,IsActive,IsAproved) values (@s,'Walt','Let','1',1,1)", ("@s", store));
        var v1 = Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete) values (@b,@s,11,5,2,7,now(),1)", ("@b", boy), ("@s", store));
        Site.Exec("insert into tbl_delivaryboy_volet_detail (DeliveryBoyID,StoreID,OrderNo,Del_Charge_Amount,Tip_Amount,Total_Amount,EntryDate,IsComplete) values (@b,@s,12,5,1,6,now(),1),(@b,@s,13,4,0,4,now(),0)", ("@b", boy), ("@s", store));

        Assert.Contains("WaltLet", await Page(c, "/Store/DeliveryboyVoletList"));
        Assert.Contains("13.00", await Page(c, "/Store/DeliveryboyVoletList"));
        var unpaid = await Page(c, "/Store/DeliveryboyVoletTransectionList", ("id", boy.ToString()));
        Assert.Equal(2, unpaid.Split("name=\"vid\"").Length - 1);

        Assert.Equal("Success", S(await Json(c, "/Store/SaveDeliveryBoyVolet", ("ids", v1.ToString())), "status"));
        Assert.Equal("1|" + uid, One("select concat(IsPaid,'|',Paid_By) from tbl_delivaryboy_volet_detail where VoletID=@v", ("@v", v1)));
        Assert.Contains(">11<", await Page(c, "/Store/DeliveryboyVoletTransectionhisList", ("hisid", boy.ToString())));
        await Json(c, "/Store/AllSaveDeliveryBoyVolet", ("delhiddid", boy.ToString()));
        Assert.Equal("2", One("select sum(IsPaid) from tbl_delivaryboy_volet_detail where DeliveryBoyID=@b", ("@b", boy)));
    }

    [Fact]
    public async Task S12_store_stocks_catalogue_products_and_manages_them()
    {
        var (c, store, _) = await Store();
        var cat = Category(); var brand = Brand(cat);
        var upc = Site.Unique("u"); var upc2 = Site.Unique("u");
        var p = Product(upc, cat, brand, "750ML"); Product(upc2, cat, brand);
        (string, string)[] Search(string all) => new[] { ("Category", cat.ToString()), ("Band", "0"), ("UpcCode", ""), ("getall", all), ("isTopPick", "false"), ("isNonSize", "false"), ("pagenumber", "1"), ("pageSize", "50") };
        var page = await Page(c, "/Store/AddStoreProducts", Search("true"));
        Assert.Contains(upc, page); Assert.Contains(upc2, page);

        var r = await Json(c, "/Store/CreateItemInStore", ("ProductStoreID", "0"), ("ProductID", p.ToString()), ("CategoryID", cat.ToString()), ("BrandID", brand.ToString()), ("UpcCode", upc), ("SalesPrice", "9.99"), ("Discount", "0"), ("Deposit", "0.10"), ("StockQty", "12"));
        Assert.Equal("Success", S(r, "status"));
        var ps = One("select ProductStoreID from tbl_product_store_master where StoreID=@s and ProductID=@p", ("@s", store), ("@p", p));
        page = await Page(c, "/Store/AddStoreProducts", Search("false"));
        Assert.Contains(upc, page); Assert.DoesNotContain(upc2, page);
        page = await Get(c, "/Store/AddStoreProducts");
        Assert.Contains(upc, page); Assert.DoesNotContain(upc2, page);

        await Json(c, "/Store/CreateItemInStore", ("ProductStoreID", ps), ("ProductID", p.ToString()), ("SalesPrice", "$8.50"), ("Discount", "1"), ("Deposit", "0.10"), ("StockQty", "5"));
        await Json(c, "/Store/ActiveDeactiveProductFromStore", ("hdnProductId", ps), ("hdnstsId", "0"));
        await Json(c, "/Store/AddToTopPick", ("upc", upc), ("proid", p.ToString()), ("tpID", "1"));
        Assert.Equal("8.50|5|0|1", One("select concat(SalePrice,'|',Item_Qty,'|',Status,'|',Is_Top_Pic) from tbl_product_store_master where ProductStoreID=@p", ("@p", ps)));
        var elsewhere = Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,Upc_Code,SalePrice,Item_Qty,Status) values (@s,@p,@u,3,7,1)", ("@s", store + 1000000), ("@p", p), ("@u", upc));
        await Json(c, "/Store/CreateItemInStore", ("ProductStoreID", elsewhere.ToString()), ("ProductID", p.ToString()), ("SalesPrice", "0.01"), ("Discount", "0"), ("Deposit", "0"), ("StockQty", "0"));
        Assert.Equal("3.00|7", One("select concat(SalePrice,'|',Item_Qty) from tbl_product_store_master where ProductStoreID=@p", ("@p", elsewhere)));

        Assert.Equal(upc, S(await Json(c, "/Store/getProductyUpc", ("ID", upc)), "UpcCode"));

        Assert.Equal("Success", S(await Json(c, "/Store/AddReviewDetail", ("UpcCode", upc), ("ReviewByName", "Bob"), ("Rating", "5"), ("ReviewDetail", "Great")), "Status"));
        Assert.Equal("Bob", One("select ReviewByName from tbl_store_item_review_detail where StoreID=@s and ItemCode=@u", ("@s", store), ("@u", upc)));
        Assert.Contains("name=\"SalesPrice\"", await Page(c, "/Store/AddEditAddStoreProduct"));
        Assert.Contains("name=\"ReviewByName\"", await Page(c, "/Store/ReviewDetailsAddStoreProduct"));

        await Json(c, "/Store/DeleteFromStore", ("id", ps));
        Assert.Equal("0", One("select count(*) from tbl_product_store_master where StoreID=@s", ("@s", store)));
    }

    [Fact]
    public async Task S12_products_without_size_get_one_assigned()
    {
        var (c, store, _) = await Store();
        var cat = Category(); var brand = Brand(cat);
        var upc = Site.Unique("n");
        // the admin adds it with "--Select Size--" (A9), the store stocks it (S12)
        var admin = await Site.LogIn("admin@allarel.local", "admin123");
        await admin.Post("/AdminArea/CreateProduct", ("cat", cat.ToString()), ("brand", brand.ToString()), ("prodName", "Sizeless " + upc), ("upcCode", upc), ("smalldesc", ""), ("detaildesc", ""), ("size", "0"));
        var p = Convert.ToInt64(One("select ProductID from tbl_product_master where Upc_Code=@u", ("@u", upc)));
        await Json(c, "/Store/CreateItemInStore", ("ProductStoreID", "0"), ("ProductID", p.ToString()), ("CategoryID", cat.ToString()), ("BrandID", brand.ToString()), ("UpcCode", upc), ("SalesPrice", "5"), ("Discount", "0"), ("Deposit", "0"), ("StockQty", "3"));
        var found = await Json(c, "/Store/GetAssignSizeRecords", ("ProductName", "Sizeless " + upc), ("UpcCode", ""));
        Assert.Equal(upc, S(found.EnumerateArray().Single(), "UpcCode"));
        Assert.Equal("Success", S(await Json(c, "/Store/UpdateAssignSizeRecords", ("UpcCode", upc), ("Size", "1.75L")), "status"));
        Assert.Equal("1.75L|1.75L", One("select concat(pm.Size,'|',psm.Size) from tbl_product_master pm join tbl_product_store_master psm on psm.ProductID=pm.ProductID where pm.ProductID=@p", ("@p", p)));
        Assert.Contains("UpdateAssignSizeRecords", await Get(c, "/Store/AssignSize"));
    }

    [Fact]
    public async Task S13_bulk_stock_update_and_bulk_on_sale()
    {
        var (c, store, _) = await Store();
        var cat = Category(); var brand = Brand(cat);
        var a = Stocked(store, Product(Site.Unique("b"), cat, brand), cat, brand, "A", qty: 10);
        var b = Stocked(store, Product(Site.Unique("b"), cat, brand), cat, brand, "B", qty: 4);
        var found = await Page(c, "/Store/BulkStockUpdate", ("CategoryId", cat.ToString()), ("BrandId", "0"), ("Size", "0"), ("LessQty", "0"), ("btnMode", "search"));
        Assert.Contains($"value=\"{a}\"", found); Assert.Contains($"value=\"{b}\"", found);

        var none = await Page(c, "/Store/BulkStockUpdate", ("btnMode", "update"), ("ProductList[0].IsSelected", "false"), ("ProductList[0].ProductStoreId", a.ToString()), ("ProductList[0].Qty", "10"), ("UpdateQty", "5"));
        Assert.Contains("Please select at least one product.", none);
        await c.Post("/Store/BulkStockUpdate", ("btnMode", "update"), ("CalculationMethod", "0"), ("CalculationType", "1"), ("UpdateQty", "50"),
            ("ProductList[0].IsSelected", "true"), ("ProductList[0].ProductStoreId", a.ToString()), ("ProductList[0].Qty", "10"),
            ("ProductList[1].IsSelected", "false"), ("ProductList[1].ProductStoreId", b.ToString()), ("ProductList[1].Qty", "4"));
        await c.Post("/Store/BulkStockUpdate", ("btnMode", "update"), ("CalculationMethod", "1"), ("UpdateQty", "9"), ("ProductList[0].IsSelected", "true"), ("ProductList[0].ProductStoreId", b.ToString()), ("ProductList[0].Qty", "4"));
        Assert.Equal("15|0", One("select group_concat(Item_Qty order by ProductStoreID separator '|') from tbl_product_store_master where StoreID=@s", ("@s", store)));
        await c.Post("/Store/BulkStockUpdate", ("btnMode", "update"), ("CalculationMethod", "0"), ("CalculationType", "1"), ("UpdateQty", "50"), ("ProductList[0].IsSelected", "true"), ("ProductList[0].ProductStoreId", b.ToString()), ("ProductList[0].Qty", "0"));
        Assert.Equal("15|1", One("select group_concat(Item_Qty order by ProductStoreID separator '|') from tbl_product_store_master where StoreID=@s", ("@s", store)));

        var sale = await Page(c, "/Store/BulkOnSaleApply", ("btnMode", "add"), ("CalculationType", "1"), ("Value", "2.5"), ("ExpDateFrom", "2026-01-01"), ("ExpDateTo", "2026-12-31"),
            ("ProductList[0].IsSelected", "true"), ("ProductList[0].ProductStoreId", a.ToString()), ("ProductList[1].IsSelected", "true"), ("ProductList[1].ProductStoreId", b.ToString()));
        Assert.Contains("Success", sale);
        Assert.Equal("2|2.50|2026-12-31", One("select concat(sum(Is_In_Sale),'|',max(Discount_Percentage),'|',date(max(Exp_Date_To))) from tbl_product_store_master where StoreID=@s", ("@s", store)));
        await c.Post("/Store/BulkOnSaleApply", ("btnMode", "remove"), ("ProductList[0].IsSelected", "true"), ("ProductList[0].ProductStoreId", b.ToString()));
        Assert.Equal("0", One("select Is_In_Sale+0 from tbl_product_store_master where ProductStoreID=@p", ("@p", b)));
        Assert.Contains("name=\"btnMode\"", await Get(c, "/Store/BulkOnSaleApply"));
    }

    [Fact]
    public async Task S13_excel_import_cannot_open_the_workbook_here_and_keeps_its_error_path()
    {
        var (c, _, _) = await Store();
        var name = Site.Unique("inv") + ".xls";
        var content = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }), "file", name } };
        try
        {
            var r = await c.PostAsync("/Store/SaveBulkItemDetail", content);
            Assert.DoesNotContain("Your Inventory has been Updated", await r.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.InternalServerError, r.StatusCode);
        }
        finally { File.Delete(Path.Combine(ImagesDir, "..", "Content", "Excel", name)); }
        Assert.Equal(HttpStatusCode.OK, (await Site.Client().GetAsync("/Home/Login")).StatusCode);
        Assert.Contains("SaveBulkItemDetail", await Get(c, "/Store/AddStoreInventory"));
    }

    [Fact]
    public async Task S14_store_moves_its_new_items_into_the_catalogue()
    {
        var (c, store, _) = await Store();
        var cat = Category(); var brand = Brand(cat);
        var upc = Site.Unique("new");
        var item = Site.Exec("insert into tbl_product_master_newitems (StoreID,upc_code,Product_Name,Size,saleprice,Item_Qty,Status) values (@s,@u,'Mystery Gin','750ML',20,3,1)", ("@s", store), ("@u", upc));
        Assert.Contains(upc, await Page(c, "/Store/NewAddItemDetailTableStore"));
        Assert.Contains("name=\"cat\"", await Get(c, "/Store/AddNewItems"));

        Assert.Equal("Please Selet The Category !!", S(await Json(c, "/Store/MoveAddNewProduct", ("ids", item.ToString()), ("cat", "0"), ("brand", "0"), ("size", "0")), "errorMessage"));
        Assert.Equal("Success", S(await Json(c, "/Store/MoveAddNewProduct", ("ids", item.ToString()), ("cat", cat.ToString()), ("brand", brand.ToString()), ("size", "0")), "status"));
        Assert.Equal($"Mystery Gin|{cat}|{brand}", One("select concat(Product_Name,'|',CategoryID,'|',BrandID) from tbl_product_master where Upc_Code=@u", ("@u", upc)));
        Assert.DoesNotContain(upc, await Page(c, "/Store/NewAddItemDetailTableStore"));
    }

    [Fact]
    public async Task S16_bulk_price_update_and_the_price_rule()
    {
        var (c, store, _) = await Store();
        var cat = Category(); var brand = Brand(cat);
        var a = Stocked(store, Product(Site.Unique("p"), cat, brand), cat, brand, "PA", price: 5);
        var b = Stocked(store, Product(Site.Unique("p"), cat, brand), cat, brand, "PB", price: 6);
        var list = await Page(c, "/Store/BulkPriceUpdateTable", ("id", cat.ToString()), ("id2", brand.ToString()));
        Assert.Contains($"value=\"{a}\"", list); Assert.Contains($"value=\"{b}\"", list);
        Assert.Contains($"value=\"{a}\"", await Page(c, "/Store/UpdateBulkPrice", ("form", "")));
        Assert.Equal("Success", S(await Json(c, "/Store/BulkPriceUpdatePrice", ("ids", $"{a},{b}"), ("cat", cat.ToString()), ("brand", brand.ToString()), ("price", "7.25")), "status"));
        Assert.Equal("7.25|7.25", One("select group_concat(SalePrice separator '|') from tbl_product_store_master where StoreID=@s", ("@s", store)));

        await Json(c, "/Store/CreateBulkPriceUpdateSetting", ("OprationType", "INCREASE"), ("Price", "10"), ("Type", "P"), ("PercentageType", "MARKUP"), ("EndWithValure", "99"));
        await Json(c, "/Store/CreateBulkPriceUpdateSetting", ("OprationType", "DECREASE"), ("Price", "2"), ("Type", "F"), ("PercentageType", "MARGIN"), ("EndWithValure", ""));
        Assert.Equal("DECREASE|2|F", One("select concat(OprationType,'|',PriceValue,'|',`Type`) from tbl_bulk_price_update_setting where StoreID=@s and IsActive=1", ("@s", store)));
        Assert.Equal("2", One("select count(*) from tbl_bulk_price_update_setting where StoreID=@s", ("@s", store)));
        Assert.Contains("<option selected=\"selected\">DECREASE</option>", await Get(c, "/Store/BulkPriceUpdateSetting"));
    }

    [Fact]
    public async Task S17_virtual_items_are_kept_unique_and_assigned_to_sizes()
    {
        var (c, store, _) = await Store();
        var cat = Category().ToString();
        var code = Site.Unique("DEP");
        (string, string)[] Item(string id, string value) => new[] { ("ID", id), ("ProductName", "Bottle deposit"), ("Item_Code", code), ("ProductValue", value), ("Qty", "1"), ("CategoryID", cat) };
        Assert.Equal("Success", S(await Json(c, "/Store/SaveVirtualItem", Item("0", "0.10")), "status"));
        Assert.Equal("UPC Code Already Exist", S(await Json(c, "/Store/SaveVirtualItem", Item("0", "0.10")), "errorMessage"));
        var id = One("select ProductStoreID from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", store), ("@u", code));
        Assert.Equal("Success", S(await Json(c, "/Store/SaveVirtualItem", Item(id, "0.15")), "status"));
        Assert.Equal("0.15", One("select SalePrice from tbl_product_store_master where ProductStoreID=@i", ("@i", id)));
        Assert.Contains(code, await Page(c, "/Store/AddVirtualItemTable"));
        Assert.Contains(code, await Get(c, "/Store/AsignVirtualItem"));

        var size = Site.Unique("S");
        Assert.Equal("Success", S(await Json(c, "/Store/SaveAsignVirtualItem", ("ID", "0"), ("Item_Code", code), ("Size", size)), "status"));
        Assert.Equal("Failed", S(await Json(c, "/Store/SaveAsignVirtualItem", ("ID", "0"), ("Item_Code", code), ("Size", size)), "status"));
        Assert.Contains(size, await Page(c, "/Store/AsignVirtualItemtable"));
        Assert.Equal("Failed", S(await Json(c, "/Store/ActiveDeactiveVirtualItem", ("strID", code), ("strstsID", "0"), ("strFID", "1")), "status"));

        var row = One("select ID from tbl_sizedetails where StoreID=@s and Size=@z", ("@s", store), ("@z", size));
        await Json(c, "/Store/DeleteAsignvirtual", ("strRowID", row));
        Assert.Equal("Success", S(await Json(c, "/Store/ActiveDeactiveVirtualItem", ("strID", code), ("strstsID", "0"), ("strFID", "1")), "status"));
        Assert.Equal("0", One("select Status from tbl_product_store_master where ProductStoreID=@i", ("@i", id)));
    }

    [Fact]
    public async Task S18_coupons_are_added_updated_switched_and_deleted()
    {
        var (c, store, _) = await Store();
        var code = Site.Unique("C");
        (string, string)[] Coupon(string id, string flat, string pct) => new[] { ("CouponCodeID", id), ("CouponTitle", "Ten off"), ("CouponCode", code), ("DiscountFlat", flat), ("DiscountPercent", pct),
            ("MinOrderAmount", "20"), ("UseMultiple", "1"), ("ExpDateFrom", "2026-01-01"), ("ExpDateTo", "2099-12-31") };
        Assert.Equal("Success", S(await Json(c, "/Store/CreateCoupan", Coupon("0", "10", "")), "status"));
        Assert.Equal("Coupon Code Already Exists !!", S(await Json(c, "/Store/CreateCoupan", Coupon("0", "", "5")), "errorMessage"));
        var id = One("select CouponID from tbl_coupon_master where StoreID=@s", ("@s", store));
        var other = Site.Unique("X");
        Site.Exec("insert into tbl_coupon_master (StoreID,Coupon_No,Coupon_Title) values (@s,@n,'Other store')", ("@s", store + 100000), ("@n", other));
        var list = await Page(c, "/Store/CoupanTable");
        Assert.Contains(code, list);
        Assert.DoesNotContain(other, list); // only the store's own coupons

        Assert.Equal("Success", S(await Json(c, "/Store/CreateCoupan", Coupon(id, "", "5")), "status"));
        Assert.Equal("0.00|5.00", One("select concat(Discount_Flat,'|',Discount_Percent) from tbl_coupon_master where CouponID=@i", ("@i", id)));
        await Json(c, "/Store/activeDeactiveCoupan", ("id", id), ("sts", "0"));
        Assert.Equal("0", One("select Status from tbl_coupon_master where CouponID=@i", ("@i", id)));
        Assert.Equal("Success", S(await Json(c, "/Store/DeleteCoupan", ("id", id)), "status"));
        Assert.Equal("0", One("select count(*) from tbl_coupon_master where StoreID=@s", ("@s", store)));
        Assert.Contains("CreateCoupan", await Get(c, "/Store/Coupan"));
    }

    [Fact]
    public async Task S19_offers_from_templates_are_created_updated_and_switched()
    {
        var (c, store, _) = await Store();
        var templates = (await Json(c, "/RaltetiaOffers/GetTempletedetils")).GetProperty("_objtemp").EnumerateArray().ToList();
        Assert.NotEmpty(templates);
        var t = S(templates[0], "tempid");
        var no = Site.Unique("OF");
        Assert.Equal("Success", S(await Json(c, "/RaltetiaOffers/CreateOffer", ("TempleteID", t), ("Offer_No", no), ("Offer_Title", "Ten pct"), ("Discount_Percentage", "10"),
            ("Min_Order_Amount", "20"), ("Max_Order", "3"), ("Exp_Date_From", "2026-01-01"), ("Exp_Date_To", "2026-06-30"), ("Is_Birthday_Offer", "0")), "status"));
        var offer = (await Json(c, "/RaltetiaOffers/GetOfferDetails")).GetProperty("_objreturn").EnumerateArray().Single();
        Assert.Equal(no + "|" + S(templates[0], "tempname") + "|06/30/2026", $"{S(offer, "Offer_No")}|{S(offer, "temp_Name")}|{S(offer, "Exp_Date_To")}");
        var id = S(offer, "OfferID");

        await Json(c, "/RaltetiaOffers/UpdateOffer", ("OfferID", id), ("TempleteID", t), ("Offer_No", no), ("Offer_Title", "Five off"), ("Discount_Flat", "5"),
            ("Exp_Date_From", "2026-02-01"), ("Exp_Date_To", "2026-11-30"), ("Is_Birthday_Offer", "1"));
        Assert.Equal("Five off|5.00|1", One("select concat(Offer_Title,'|',Discount_Flat,'|',Is_Birthday_Offer) from tbl_store_offer_details where OfferID=@i", ("@i", id)));
        await Json(c, "/RaltetiaOffers/activedeactive", ("OfferID", id), ("Status", "0"));
        Assert.Equal("0", One("select Status from tbl_store_offer_details where OfferID=@i", ("@i", id)));

        Assert.Single((await Json(c, "/RaltetiaOffers/GetOfferDetailsDatewise", ("Exp_Date_From", "2026-03-01"), ("Exp_Date_To", "2026-03-31"))).GetProperty("_objreturn").EnumerateArray());
        Assert.Equal(JsonValueKind.Null, (await Json(c, "/RaltetiaOffers/GetOfferDetailsDatewise", ("Exp_Date_From", "2027-03-01"), ("Exp_Date_To", "2027-03-31"))).GetProperty("_objreturn").ValueKind);
        Assert.Contains("GetTempletedetils", await Get(c, "/RaltetiaOffers/RaltetiaOffer"));
    }

    [Fact]
    public async Task S20_store_puts_recipes_on_its_list_and_takes_them_off()
    {
        var (c, store, _) = await Store();
        var other = await Store();
        JsonElement Recipe(JsonElement j) => j.GetProperty("_objRecipeList").EnumerateArray().First(r => S(r, "RecipesTitle") == "Beer Shandy"); // seeded
        var first = Recipe(await Json(c, "/StoreRecipe/StoreGetRecipeDetails"));
        var id = S(first, "RecipesID");
        Assert.Equal("0", S(first, "isremove"));

        Assert.Equal("Success", S(await Json(c, "/StoreRecipe/AddRecipeDetails", ("RecipesID", id)), "Status"));
        await Json(other.c, "/StoreRecipe/AddRecipeDetails", ("RecipesID", id));
        Assert.Equal("1", S(Recipe(await Json(c, "/StoreRecipe/StoreGetRecipeDetails")), "isremove"));
        Assert.Equal("1", One("select count(*) from recipe_store_list_details where storeid=@s and RecipeID=@r", ("@s", store), ("@r", id)));
        // the customer app finds it under its recipe category (C11)
        var app = await Site.Client().PostJson("/api/AllarelApi/GetRecipe_CategoryList", new { AppKey = "ALLAREL-CUSTOMER-APP", AuthKey = "ALLAREL-CUSTOMER-AUTH", StoreID = store.ToString() }).Json();
        Assert.Equal("Success", S(app, "Status"));

        await Json(c, "/StoreRecipe/DeleteRecipeDetails", ("RecipesID", id));
        Assert.Equal("0", One("select count(*) from recipe_store_list_details where storeid=@s", ("@s", store)));
        Assert.Equal("1", One("select count(*) from recipe_store_list_details where storeid=@s", ("@s", other.store)));
        Assert.Contains("StoreGetRecipeDetails", await Get(c, "/StoreRecipe/StoreRecipeDetails"));
    }

    [Fact]
    public async Task S22_store_banners_take_images_only()
    {
        var (c, store, _) = await Store();
        async Task<JsonElement> Upload(string path, string name, params (string, string)[] form)
        {
            var content = new MultipartFormDataContent();
            foreach (var (k, v) in form) content.Add(new StringContent(v), k);
            if (name != null) content.Add(new ByteArrayContent(Png), "file", name);
            return await (await c.PostAsync(path, content)).Content.ReadAsStringAsync().ContinueWith(t => JsonDocument.Parse(t.Result).RootElement);
        }
        Assert.Equal("Only image files (jpg, jpeg, png) are allowed.", S(await Upload("/Store/CreateBanner", "x.txt", ("txtBannerURL", "http://x/1")), "errorMessage"));
        Assert.Equal("Success", S(await Upload("/Store/CreateBanner", "b.png", ("txtBannerURL", "http://x/1")), "status"));
        var id = One("select BannerId from tbl_banner_master where StoreId=@s", ("@s", store));
        var image = One("select ImagePath from tbl_banner_master where BannerId=@i", ("@i", id));
        try
        {
            Assert.True(File.Exists(Path.Combine(ImagesDir, "Banner", image)));
            Assert.Contains("http://x/1", await Page(c, "/Store/BannerTable"));
            await Upload("/Store/EditBanner", null, ("imgID", id), ("txtBannerURL", "http://x/2"));
            await Json(c, "/Store/ActiveDeactiveItemBanner", ("id", id), ("sts", "0"));
            Assert.Equal($"http://x/2|{image}|0", One("select concat(BannerURL,'|',ImagePath,'|',Status) from tbl_banner_master where BannerId=@i", ("@i", id)));
            Assert.Equal("Success", S(await Json(c, "/Store/DeleteBanner", ("id", id)), "status"));
            Assert.Equal("0", One("select count(*) from tbl_banner_master where StoreId=@s", ("@s", store)));
        }
        finally { File.Delete(Path.Combine(ImagesDir, "Banner", image)); }
    }

    [Fact]
    public async Task Store_actions_refuse_a_visitor_without_a_session()
    {
        var c = Site.Client();
        var code = Site.Unique("NOSESSION");
        var r = await c.Post("/Store/CreateCoupan", ("CouponCodeID", "0"), ("CouponTitle", "x"), ("CouponCode", code), ("DiscountFlat", "1"), ("MinOrderAmount", "0"), ("ExpDateFrom", "2026-01-01"), ("ExpDateTo", "2026-02-01"));
        Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
        Assert.Equal("0", One("select count(*) from tbl_coupon_master where Coupon_No=@c", ("@c", code)));
        Assert.Contains("/Home/Login", (await c.GetAsync("/Store/Coupan")).Headers.Location!.ToString());
        Assert.Equal(HttpStatusCode.Redirect, (await c.Post("/RaltetiaOffers/GetOfferDetails")).StatusCode);
        Assert.Equal("SessionExpired", S(await Json(c, "/StoreRecipe/AddRecipeDetails", ("RecipesID", "1")), "Status"));
    }
}
