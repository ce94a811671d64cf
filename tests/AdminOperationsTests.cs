using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;

namespace Allarel.Tests;

// Admin panel: orders (A2), own password/profile (A3), marketing (A4), re-filing products (A11), new store items (A12),
// brand/size merges (A13), store-wise fixes (A14), admin users and rights (A18), POS upload settings and logs (A19),
// delivery method and DoorDash charges (A20, A21), gift-card templates (A22).
// The Excel/CSV imports (A11 SaveBulkItemDetail, A21 ImportSummary) need OLE DB/ACE, which Mono lacks: not tested here.
public class AdminOperationsTests
{
    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);
    static readonly string DoorDash = StandIn("ALLAREL_DOORDASH_PORT", 8096);

    static Task<HttpClient> Admin() => Site.LogIn("admin@allarel.local", "admin123");
    static string S(JsonElement j, string p) => j.GetProperty(p).ValueKind == JsonValueKind.Null ? null : j.GetProperty(p).ToString();
    static string Str(object o) => Convert.ToString(o);
    static long Num() => Random.Shared.NextInt64(100000000000, 999999999999);

    static long Store(string email = "") =>
        Site.Exec("insert into tbl_storemaster (StoreName,POSID,EmailId,Status,Latitude,Longititude) values (@n,@p,@e,1,39.8,-89.64)", ("@n", Site.Unique("Store ")), ("@p", Site.Unique("POS")), ("@e", email));
    static long Category() => Site.Exec("insert into tbl_category_master (Category_Name,NoDisplayInApp,Status) values (@n,1,1)", ("@n", Site.Unique("Cat ")));
    static long Brand(long cat) => Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", Site.Unique("Brand ")), ("@c", cat));
    static long Product(string upc, long cat, long brand, string size = "750ML") =>
        Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,CategoryID,BrandID,Size,ImagePath,Status) values (@u,@n,@c,@b,@s,'x.png',1)",
            ("@u", upc), ("@n", Site.Unique("Item ")), ("@c", cat), ("@b", brand), ("@s", size));
    static long StoreItem(long store, long product, string upc, long cat, long brand, int qty = 5) =>
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,Upc_Code,CategoryID,BrandID,Item_Qty,Status) values (@s,@p,@u,@c,@b,@q,1)",
            ("@s", store), ("@p", product), ("@u", upc), ("@c", cat), ("@b", brand), ("@q", qty));
    static async Task<List<string>> Sent(string standIn) =>
        JsonDocument.Parse(await new HttpClient().GetStringAsync(standIn + "/__sent")).RootElement.EnumerateArray()
            .Select(e => e.GetProperty("path").GetString() + " " + e.GetProperty("body").GetString()).ToList();
    static MultipartFormDataContent Form(params (string, string)[] fields)
    {
        var f = new MultipartFormDataContent();
        foreach (var (k, v) in fields) f.Add(new StringContent(v), k);
        return f;
    }
    static MultipartFormDataContent WithFile(MultipartFormDataContent f, string field, string name, byte[] data)
    {
        var c = new ByteArrayContent(data); c.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        f.Add(c, field, name);
        return f;
    }

    // ---------- A2 ----------
    [Fact]
    public async Task AdminLooksUpAndRejectsCashOrder_PushesCustomer_RestocksAndLogsHistory()
    {
        var c = await Admin();
        long store = Store(), order = Num(); var upc = Site.Unique("U"); var token = Site.Unique("tok"); var mail = Site.Unique("cust") + "@test.local";
        var cust = Site.Exec("insert into tbl_customer_master (First_Name,Last_Name,Email,Device_Token,DeviceType,Status) values ('Ann','Lee',@e,@t,'ANDROID',1)", ("@e", mail), ("@t", token));
        Site.Exec("insert into tbl_order_master (OrderNo,CustomerID,StoreID,ProcessStatus,Payment_Type,Total_Payment_Amount,email_address,Order_Delivary_Type) values (@o,@c,@s,'In Queue','CASH',42.50,@e,'HOME DELIVERY')",
            ("@o", order), ("@c", cust), ("@s", store), ("@e", mail));
        Site.Exec("insert into tbl_order_detail (OrderNo,UpcCode,Qty,Product_Name) values (@o,@u,2,'Red Wine')", ("@o", order), ("@u", upc));
        StoreItem(store, 0, upc, 0, 0, 5);

        var info = await c.Post("/AdminArea/GetOrderInfo", ("ordid", order.ToString())).Json();
        Assert.Equal(order.ToString(), S(info, "OrderNumber"));
        Assert.Equal("In Queue", S(info, "ProcessStatus"));

        var r = await c.Post("/AdminArea/RejectOrder", ("OrderNo", order.ToString()), ("ReasonForReject", "Out of stock")).Json();
        Assert.Equal("Success", S(r, "Status"));
        Assert.Equal("Not Accept", Str(Site.Scalar("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", order))));
        Assert.Equal("Out of stock", Str(Site.Scalar("select RejectReason from tbl_order_history_details where OrderNo=@o", ("@o", order))));
        Assert.Equal(7, Convert.ToInt32(Site.Scalar("select Item_Qty from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", store), ("@u", upc))));
        Assert.Contains(await Sent(Push), s => s.Contains(token) && s.Contains(order.ToString()));
    }

    [Fact]
    public async Task RejectingDoorDashOrder_CancelsTheDelivery_AndNeedsAnAdminSession()
    {
        long store = Store(), order = Num(); var dd = Site.Unique("DD");
        Site.Exec("insert into tbl_order_master (OrderNo,StoreID,ProcessStatus,Payment_Type,Total_Payment_Amount,Delivery_Through_Type,DoorDash_Orderid) values (@o,@s,'In Queue','CASH',10,'DOOR DASH DELIVERY',@d)",
            ("@o", order), ("@s", store), ("@d", dd));

        var anon = await Site.Client().Post("/AdminArea/RejectOrder", ("OrderNo", order.ToString()), ("ReasonForReject", "x"));
        Assert.Equal(HttpStatusCode.Redirect, anon.StatusCode);
        Assert.Equal("In Queue", Str(Site.Scalar("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", order))));

        var r = await (await Admin()).Post("/AdminArea/RejectOrder", ("OrderNo", order.ToString()), ("ReasonForReject", "No driver")).Json();
        Assert.Equal("Success", S(r, "Status"));
        Assert.Contains(await Sent(DoorDash), s => s.Contains("/deliveries/" + dd + "/cancel"));
    }

    // ---------- A3 ----------
    [Fact]
    public async Task AdminChangesOwnPasswordAndProfile_OldPasswordMustMatch()
    {
        var email = Site.Unique("adm") + "@test.local";
        Site.Exec("insert into tbl_user_master (StoreID,UserType,FirstName,LastName,EmailID,Password,Status,IsAdmin,IsSuperAdmin,CreateDate) values (0,'ADMIN','Old','Name',@e,'pw1',1,1,0,curdate())", ("@e", email));
        var c = await Site.LogIn(email, "pw1");

        var wrong = await c.Post("/AdminArea/changepassword", ("oldpassword", "nope"), ("newpassword", "pw2")).Json();
        Assert.Equal("Failed", S(wrong, "Status"));
        var ok = await c.Post("/AdminArea/changepassword", ("oldpassword", "pw1"), ("newpassword", "pw2")).Json();
        Assert.Equal("Success", S(ok, "Status"));
        await Site.LogIn(email, "pw2");

        var p = await c.Post("/AdminArea/updateAdminProfile", ("FirstName", "Nora"), ("LastName", "Smith"), ("EmailID", email), ("PhoneNo", "5550199"),
            ("Address", "1 Elm"), ("City", "Dover"), ("State", "0")).Json();
        Assert.Equal("Success", S(p, "status"));
        Assert.Equal("Nora|5550199|Dover", Str(Site.Scalar("select concat(FirstName,'|',PhoneNo,'|',City) from tbl_user_master where EmailID=@e", ("@e", email))));
        Assert.Contains("Nora", await c.GetStringAsync("/AdminArea/AdminUserProfile"));
    }

    // ---------- A4 ----------
    [Fact]
    public async Task SaleFlyerIsUploadedMailedToSubscribersAndDeleted_OnlyPdfAccepted()
    {
        var c = await Admin();
        var sub = Site.Unique("sub") + "@test.local";
        Site.Exec("insert into tbl_subscriber (Email,Status) values (@e,1)", ("@e", sub));

        var bad = await (await c.PostAsync("/AdminArea/SaveSaleFlyer", WithFile(Form(), "file", "flyer.txt", "x"u8.ToArray()))).Content.ReadAsStringAsync();
        Assert.Contains("Only PDF file is accepted!", bad);

        var page = await (await c.PostAsync("/AdminArea/SaveSaleFlyer", WithFile(Form(("SendtoSubscribers", "true")), "file", "flyer.pdf", "%PDF-1.4 sale"u8.ToArray()))).Content.ReadAsStringAsync();
        Assert.Contains("Sale flyer file uploaded and emails send", page);
        Assert.Contains("SaleFlyer.pdf", await c.GetStringAsync("/AdminArea/SaleFlyer"));
        Assert.NotNull(Site.MailWith(sub));

        Assert.Equal(HttpStatusCode.Redirect, (await Site.Client().Post("/AdminArea/DeleteSaleFlyer")).StatusCode);
        Assert.Contains("SaleFlyer.pdf", await c.GetStringAsync("/AdminArea/SaleFlyer")); // no session: nothing is deleted
        Assert.Equal("Success", S(await c.Post("/AdminArea/DeleteSaleFlyer").Json(), "status"));
        Assert.Contains("No sale flyer uploaded", await c.GetStringAsync("/AdminArea/SaleFlyer"));
    }

    [Fact]
    public async Task NewsletterGoesToTheSelectedRecipientsOnly()
    {
        var c = await Admin();
        var sub = Site.Unique("news") + "@test.local"; var subject = Site.Unique("Deals ");
        Site.Exec("insert into tbl_subscriber (Email,Status) values (@e,1)", ("@e", sub));
        Assert.Contains(sub, await c.GetStringAsync("/AdminArea/Newsletter"));

        var none = await (await c.Post("/AdminArea/SendNewsletter", ("Subject", subject), ("Contents", "<b>x</b>"), ("Subscribers[0].Email", sub))).Content.ReadAsStringAsync();
        Assert.Contains("Please select any receipts!", none);
        var sent = await (await c.Post("/AdminArea/SendNewsletter", ("Subject", subject), ("Contents", "<b>Big sale</b>"),
            ("Subscribers[0].Email", sub), ("Subscribers[0].Selected", "true"))).Content.ReadAsStringAsync();
        Assert.Contains("Newsletter sent to 1 receipts!", sent);
        var mail = Site.MailWith(subject);
        Assert.NotNull(mail);
        Assert.Contains(sub, mail);
    }

    // ---------- A11 ----------
    [Fact]
    public async Task ProductsAreListedMovedAndRenamed_MoveNeedsProductsAndCategory()
    {
        var c = await Admin();
        long cat = Category(), brand = Brand(cat), store = Store(), target = Category(), targetBrand = Brand(target);
        var u1 = Site.Unique("U"); var u2 = Site.Unique("U");
        long p1 = Product(u1, cat, brand), p2 = Product(u2, cat, brand);
        StoreItem(store, p1, u1, cat, brand);

        var list = await (await c.Post("/AdminArea/ProductMoveTable", ("id", cat.ToString()), ("id2", brand.ToString()), ("id3", "0"), ("searchText", ""))).Content.ReadAsStringAsync();
        Assert.Contains(u1, list); Assert.Contains(u2, list);

        Assert.Equal("Please Select Product !!", S(await c.Post("/AdminArea/MoveProductNew", ("ids", ""), ("cat", target.ToString()), ("brand", "0")).Json(), "errorMessage"));
        Assert.Equal("Please Selet The Category !!", S(await c.Post("/AdminArea/MoveProductNew", ("ids", $"{p1},{p2}"), ("cat", "0"), ("brand", "0")).Json(), "errorMessage"));
        var moved = await c.Post("/AdminArea/MoveProductNew", ("ids", $"{p1},{p2}"), ("cat", target.ToString()), ("brand", targetBrand.ToString())).Json();
        Assert.Equal("Success", S(moved, "status"));
        Assert.Equal(2L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_product_master where ProductID in (@a,@b) and CategoryID=@c and BrandID=@br", ("@a", p1), ("@b", p2), ("@c", target), ("@br", targetBrand))));
        Assert.Equal(target, Convert.ToInt64(Site.Scalar("select CategoryID from tbl_product_store_master where StoreID=@s", ("@s", store))));

        Assert.Equal("Success", S(await c.Post("/AdminArea/UpdateProductName", ("id", p1.ToString()), ("Proname", "Renamed Wine"), ("size", "1L")).Json(), "status"));
        Assert.Equal("Renamed Wine|1L", Str(Site.Scalar("select concat(Product_Name,'|',Size) from tbl_product_master where ProductID=@p", ("@p", p1))));
    }

    // ---------- A12 ----------
    [Fact]
    public async Task NewStoreItemsAreMovedIntoTheCatalogueOrDeleted()
    {
        var c = await Admin();
        long store = Store(), cat = Category(), brand = Brand(cat);
        var u1 = Site.Unique("N"); var u2 = Site.Unique("N");
        long n1 = Site.Exec("insert into tbl_product_master_newitems (StoreID,upc_code,Product_Name,Size,saleprice,Item_Qty,Status) values (@s,@u,'New Gin','750ML',20,3,1)", ("@s", store), ("@u", u1));
        long n2 = Site.Exec("insert into tbl_product_master_newitems (StoreID,upc_code,Product_Name,Size,saleprice,Item_Qty,Status) values (@s,@u,'New Rum','1L',15,2,1)", ("@s", store), ("@u", u2));

        var stores = await (await c.Post("/AdminArea/StoreListofNewAddItemTable")).Content.ReadAsStringAsync();
        Assert.Contains($"NewAddItemDetail?StoreID={store}", stores);
        var items = await (await c.Post("/AdminArea/NewAddItemDetailTable", ("id", store.ToString()))).Content.ReadAsStringAsync();
        Assert.Contains(u1, items); Assert.Contains(u2, items);

        Assert.Equal("Please Selet The Category !!", S(await c.Post("/AdminArea/MoveProducttoProductMaster", ("ids", n1.ToString()), ("cat", "0"), ("brand", "0"), ("size", "")).Json(), "errorMessage"));
        var moved = await c.Post("/AdminArea/MoveProducttoProductMaster", ("ids", n1.ToString()), ("cat", cat.ToString()), ("brand", brand.ToString()), ("size", "750ML")).Json();
        Assert.Equal("Success", S(moved, "status"));
        Assert.Equal(cat, Convert.ToInt64(Site.Scalar("select CategoryID from tbl_product_master where Upc_Code=@u", ("@u", u1))));

        Assert.Equal("Success", S(await c.Post("/AdminArea/DeleteNewItemFromTable", ("ids", n2.ToString()), ("cat", "0"), ("brand", "0"), ("size", "")).Json(), "status"));
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_product_master_newitems where ProductID=@n", ("@n", n2))));
        Assert.DoesNotContain(u1, await (await c.Post("/AdminArea/NewAddItemDetailTable", ("id", store.ToString()))).Content.ReadAsStringAsync());
    }

    // ---------- A13 ----------
    [Fact]
    public async Task BrandsAndSizesAreMergedAndRenamed()
    {
        var c = await Admin();
        long cat = Category(), keep = Brand(cat), dup = Brand(cat);
        var u = Site.Unique("M"); var big = Site.Unique("SZ"); var small = Site.Unique("SZ");
        long p = Product(u, cat, dup, small);
        long bigId = Site.Exec("insert into tbl_size_master (SizeName) values (@s)", ("@s", big));
        long smallId = Site.Exec("insert into tbl_size_master (SizeName) values (@s)", ("@s", small));

        var brands = await c.Post("/AdminArea/GetBrandValue", ("brandid", cat.ToString())).Json();
        Assert.Equal(2, brands.GetProperty("objReturnList").GetArrayLength());
        var m = await c.Post("/AdminArea/MergeBrandDetails", ("categoryid", cat.ToString()), ("firstBrandId", keep.ToString()), ("MergeBrandID", dup.ToString()), ("isDeleteMergeBrand", "1")).Json();
        Assert.Equal("Success", S(m, "status"));
        Assert.Equal(keep, Convert.ToInt64(Site.Scalar("select BrandID from tbl_product_master where ProductID=@p", ("@p", p))));
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_brand_masterr where BrandID=@b", ("@b", dup))));
        await c.Post("/AdminArea/MergeUpdteBrandName", ("brandid", keep.ToString()), ("brandname", "Merged Brand " + keep));
        Assert.Equal("Merged Brand " + keep, Str(Site.Scalar("select BrandName from tbl_brand_masterr where BrandID=@b", ("@b", keep))));

        var ms = await c.Post("/AdminArea/MergeAdminSizeDetails", ("primarysizename", big), ("secondarysizename", small), ("secondaryID", smallId.ToString()), ("isDeleteSize", "1")).Json();
        Assert.Equal("Success", S(ms, "status"));
        Assert.Equal(big, Str(Site.Scalar("select Size from tbl_product_master where ProductID=@p", ("@p", p))));
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_size_master where ID=@i", ("@i", smallId))));

        var renamed = big + "X";
        await c.Post("/AdminArea/MergeUpdteSizeName", ("sizeid", bigId.ToString()), ("size", renamed));
        Assert.Equal(renamed, Str(Site.Scalar("select Size from tbl_product_master where ProductID=@p", ("@p", p))));
        var ofSize = await c.Post("/AdminArea/UpdteSizeSelected", ("size", renamed)).Json();
        Assert.Equal(u, ofSize.GetProperty("_objlist")[0].GetProperty("upcCode").GetString());
        await c.Post("/AdminArea/UpdteSizeSelectedfromList", ("upcCode", u), ("size", "1.75L"));
        Assert.Equal("1.75L", Str(Site.Scalar("select Size from tbl_product_master where ProductID=@p", ("@p", p))));
    }

    // ---------- A14 ----------
    [Fact]
    public async Task StoreProductsGetCategoryBrandSizeNameAndImageFixed()
    {
        var c = await Admin();
        long store = Store(), cat = Category(), brand = Brand(cat), cat2 = Category(), brand2 = Brand(cat2);
        var u = Site.Unique("W");
        long p = Product(u, cat, brand);
        StoreItem(store, p, u, cat, brand);

        var found = await c.Post("/AdminArea/GetProductDetailsForMove", ("StoreId", store.ToString()), ("categoryID", cat.ToString()), ("brandid", "0"), ("ProductName", "")).Json();
        Assert.Equal(u, found[0].GetProperty("UpcCode").GetString());

        var r = await c.Post("/AdminArea/UpdateAssignSizeRecords", ("StoreId", store.ToString()), ("categoryID", cat2.ToString()), ("brandid", "0"), ("UpcCode", u),
            ("mergeCategoryID", cat2.ToString()), ("mereBrandid", brand2.ToString()), ("Size", "9"), ("mergesize", "1.5L")).Json();
        Assert.Equal("Records Moved Successfully.", S(r, "errorMessage"));
        Assert.Equal(u, r.GetProperty("_objReturnList")[0].GetProperty("UpcCode").GetString());
        Assert.Equal($"{cat2}|{brand2}|1.5L", Str(Site.Scalar("select concat(CategoryID,'|',BrandID,'|',Size) from tbl_product_master where ProductID=@p", ("@p", p))));
        Assert.Equal($"{cat2}|{brand2}", Str(Site.Scalar("select concat(CategoryID,'|',BrandID) from tbl_product_store_master where StoreID=@s", ("@s", store))));

        await c.Post("/AdminArea/UpdateProductNameStoreWise", ("UpcCode", u), ("ProductName", "Fixed Name"), ("description", "Nice"));
        await c.Post("/AdminArea/DeleteStoreProductImage", ("UpcCode", u));
        Assert.Equal("Fixed Name|Nice|", Str(Site.Scalar("select concat(Product_Name,'|',Description_Detail,'|',ImagePath) from tbl_product_master where ProductID=@p", ("@p", p))));
    }

    // ---------- A18 ----------
    [Fact]
    public async Task AdminUsersAreCreatedListedDeactivatedGivenRightsAndDeleted()
    {
        var c = await Admin();
        var email = Site.Unique("au") + "@test.local"; var phone = Random.Shared.Next(1000000, 9999999).ToString();
        var fields = new[] { ("fname", "Ada"), ("lname", "Byron"), ("email", email), ("phone", phone), ("password", "pw9"), ("address", "1 Rd"), ("city", "Bath"), ("state", "0"), ("UserID", "0") };
        var r = await (await c.PostAsync("/AdminArea/CreateAdminUser", Form(fields))).Content.ReadAsStringAsync();
        Assert.Contains("User Created Successfully", r);
        Assert.Contains("Email Allready Exsit", await (await c.PostAsync("/AdminArea/CreateAdminUser", Form(fields))).Content.ReadAsStringAsync());
        var id = Convert.ToInt64(Site.Scalar("select UserID from tbl_user_master where EmailID=@e and UserType='ADMINUSER'", ("@e", email)));
        Assert.Contains(email, await (await c.Post("/AdminArea/AdminUserTable")).Content.ReadAsStringAsync());

        // Rights: the new admin sees only the menus given to it.
        var menus = (await c.Post("/AdminArea/GetAllMenu", ("type", "Admin")).Json()).GetProperty("ListUserRights");
        var menuId = menus[0].GetProperty("Id").GetString(); var menuName = menus[0].GetProperty("MenuName").GetString();
        Assert.Equal("Success", S(await c.PostJson("/AdminArea/UpdateRights", new { ListUserRights = new[] { new { Id = menuId, User = id.ToString() } } }).Json(), "status"));
        var own = (await (await Site.LogIn(email, "pw9")).Post("/Home/GetMenu", ("type", "Admin")).Json()).GetProperty("ListUserRights");
        Assert.Equal(new[] { menuName }, own.EnumerateArray().Select(m => m.GetProperty("MenuName").GetString()).ToArray());
        await c.PostJson("/AdminArea/UpdateRights", new { ListUserRights = new[] { new { Id = menuId, User = id + ":remove" } } });
        Assert.DoesNotContain(id.ToString(), Str(Site.Scalar("select UserId from user_rights where Id=@i", ("@i", menuId))).Split(','));

        await c.Post("/AdminArea/ActiveDeactiveAdminUser", ("strID", id.ToString()), ("strstsID", "0"), ("strFID", "2"));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select Status from tbl_user_master where UserID=@i", ("@i", id))));
        await c.Post("/AdminArea/DeleteAdminUser", ("strRowID", id.ToString()));
        Assert.Null(Site.Scalar("select UserID from tbl_user_master where UserID=@i", ("@i", id)));
    }

    [Fact]
    public async Task StoreAdminRightsAreKeptPerStoreUser()
    {
        var c = await Admin();
        var (_, _, uid) = Site.StoreUser("STOREADMIN", (int)Store());
        var menu = (await c.Post("/AdminArea/GetAllMenu", ("type", "StoreAdmin")).Json()).GetProperty("ListUserRights")[0].GetProperty("Id").GetString();
        await c.PostJson("/AdminArea/UpdateStoreAdminRights", new { ListUserRights = new[] { new { Id = menu, User = uid.ToString() } } });
        Assert.Contains(uid.ToString(), Str(Site.Scalar("select StoreAdmin from user_rights where Id=@i", ("@i", menu))).Split(','));
        await c.PostJson("/AdminArea/UpdateStoreAdminRights", new { ListUserRights = new[] { new { Id = menu, User = uid + ":remove" } } });
        Assert.DoesNotContain(uid.ToString(), Str(Site.Scalar("select StoreAdmin from user_rights where Id=@i", ("@i", menu))).Split(','));
    }

    // ---------- A19 ----------
    [Fact]
    public async Task PosUploadCategoriesAreSetPerStore_AndUploadLogsShown()
    {
        var c = await Admin();
        var name = Site.Unique("Cat ");
        Assert.Equal("Success", S(await (await c.PostAsync("/AdminArea/CreateCategory", WithFile(Form(("CategoryName", name), ("Title", ""), ("Description", ""), ("DisplayOrder", "1")), "file", "none.txt", Array.Empty<byte>()))).Content.ReadAsStringAsync().ContinueWith(t => JsonDocument.Parse(t.Result).RootElement), "status"));
        long store = Store(), cat = Convert.ToInt64(Site.Scalar("select CategoryID from tbl_category_master where Category_Name=@n", ("@n", name)));
        var posId = Str(Site.Scalar("select POSID from tbl_storemaster where StoreID=@s", ("@s", store)));
        StoreItem(store, 0, Site.Unique("P"), cat, 0);
        Site.Exec("insert into tbl_inventor_upate_detail (POSID,StoreID,TotalRecors,TotalNewAded,`DateTime`) values (@p,@s,12,3,now())", ("@p", posId), ("@s", store));

        Assert.Contains((await c.Post("/AdminArea/GetUploadCategories").Json()).GetProperty("_objReturn").EnumerateArray(), x => x.GetProperty("CategoryId").GetString() == cat.ToString());
        var save = new[] { ("StoreId", store.ToString()), ("CategoryId", "4711"), ("AllaRelCatid", cat.ToString()), ("AllaRelCategory", "Wine"), ("IsBuyDown", "true"), ("update", "false"), ("Id", "0") };
        Assert.Equal("Success", S(await c.Post("/AdminArea/SaveConfig", save).Json(), "responseStatus"));
        Assert.Equal("Category is already added for selected store", S(await c.Post("/AdminArea/SaveConfig", save).Json(), "responseMessage"));
        var cfg = (await c.Post("/AdminArea/GetAllConfigs").Json()).GetProperty("lst").EnumerateArray().Single(x => x.GetProperty("StoreId").GetString() == store.ToString());
        Assert.Equal(posId, cfg.GetProperty("PosId").GetString());
        Assert.Equal("Yes", cfg.GetProperty("IsBuyDown").GetString());

        var del = await c.Post("/AdminArea/DeleteConfig", ("Id", cfg.GetProperty("Id").GetString()), ("isdelete", "1")).Json();
        Assert.Equal("Success", S(del, "responseStatus"));
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_product_store_master where StoreID=@s", ("@s", store))));

        var report = await c.Post("/AdminArea/GetPOSDataUploadReport", ("stDate", DateTime.Today.ToString("yyyy-MM-dd"))).Json();
        var row = report.GetProperty("_objReturn").EnumerateArray().Single(x => x.GetProperty("PosId").GetString() == posId);
        Assert.Equal("Yes|1", row.GetProperty("IsUploaded").GetString() + "|" + row.GetProperty("NoOfUpload").GetString());
        var log = await (await c.Post("/AdminArea/InventoryUpdateInfoData", ("FromDateId", DateTime.Today.ToString("yyyy-MM-dd")), ("ToDateId", DateTime.Today.ToString("yyyy-MM-dd")))).Content.ReadAsStringAsync();
        Assert.Contains(posId, log);
    }

    // ---------- A20 ----------
    [Fact]
    public async Task StoreDeliveryMethodIsSetOncePerStoreAndRemoved()
    {
        var c = await Admin();
        long store = Store();
        var type = (await c.Post("/AdminArea/GetDeliveryThroughList").Json()).GetProperty("_objReturn")[0];
        var add = new[] { ("StoreId", store.ToString()), ("DeliveryThroughId", type.GetProperty("Id").GetString()), ("DeliveryThroughName", type.GetProperty("DeliveryThrough").GetString()), ("Id", "0"), ("update", "false") };
        Assert.Equal("Success", S(await c.Post("/AdminArea/AddDeliveryThroughStore", add).Json(), "status"));
        Assert.Equal("Delivery Through already exists for this store", S(await c.Post("/AdminArea/AddDeliveryThroughStore", add).Json(), "errorMessage"));
        var row = (await c.Post("/AdminArea/GetDeliveryThroughStore").Json()).GetProperty("_objReturn").EnumerateArray().Single(x => x.GetProperty("StoreId").GetString() == store.ToString());
        Assert.Equal("DOOR DASH DELIVERY", row.GetProperty("DeliveryThroughName").GetString());
        Assert.Equal("Success", S(await c.Post("/AdminArea/DeleteDeliveryThroughStore", ("Id", row.GetProperty("Id").GetString())).Json(), "status"));
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from tbl_store_delivery_through_master where StoreID=@s", ("@s", store))));
    }

    [Fact]
    public async Task DoorDashChargeMaster_AdminChargesMustCoverDoorDash_OnePerDeliveryType()
    {
        var c = await Admin();
        var type = Random.Shared.Next(100000, 999999).ToString(); // a delivery-through id of this test only
        (string, string)[] Charge(string adminFirst) => new[] { ("DeliveryThroughId", type), ("DeliveryThroughName", "DOOR DASH DELIVERY"), ("FirstMileCharge", "$5"),
            ("AfterFirstMileCharge", "1"), ("FirstMile", "3"), ("AdminFirstMileCharge", adminFirst), ("AdminAfterFirstMileCharge", "1.5"), ("AdminFirstMile", "3") };
        Assert.StartsWith("Admin First Mile Charge Must Be Greater", S(await c.Post("/AdminArea/SaveDeliveryThroughChargeMaster", Charge("4")).Json(), "errorMessage"));
        Assert.Equal("Success", S(await c.Post("/AdminArea/SaveDeliveryThroughChargeMaster", Charge("6")).Json(), "status"));
        Assert.Equal("Charge for this delivery through already exists", S(await c.Post("/AdminArea/SaveDeliveryThroughChargeMaster", Charge("7")).Json(), "errorMessage"));
        Assert.Equal("5.00|6.00", Str(Site.Scalar("select concat(Door_Dash_First_Miles_Charge,'|',Admin_First_Miles_Charge) from door_dash_charge_admin_master where Delivery_Through_Type_ID=@t", ("@t", type))));
        var list = (await c.Post("/AdminArea/GetDeliveryThroughChargeMaster").Json()).GetProperty("_objReturn");
        Assert.Contains(list.EnumerateArray(), x => x.GetProperty("AdminFirstMileCharge").GetString().Contains("6.00"));
    }

    // ---------- A21 ----------
    [Fact]
    public async Task DoorDashChargeSummaryDetailsAndImportedSummaryByStore()
    {
        var c = await Admin();
        var store = Site.Exec("insert into tbl_storemaster (StoreName,POSID,Address1,City,ZipCode,MobileNumber,Status,Latitude,Longititude) values (@n,@p,'1 Main St','Springfield','62701','5550100',1,39.8,-89.64)",
            ("@n", Site.Unique("Store ")), ("@p", Random.Shared.Next(100000, 999999).ToString()));
        // A20: the store delivers through DoorDash, whose charges (type 1) the admin has saved once
        var type = (await c.Post("/AdminArea/GetDeliveryThroughList").Json()).GetProperty("_objReturn")[0];
        await c.Post("/AdminArea/AddDeliveryThroughStore", ("StoreId", store.ToString()), ("DeliveryThroughId", type.GetProperty("Id").GetString()), ("DeliveryThroughName", "DOOR DASH DELIVERY"), ("Id", "0"), ("update", "false"));
        await c.Post("/AdminArea/SaveDeliveryThroughChargeMaster", ("DeliveryThroughId", type.GetProperty("Id").GetString()), ("DeliveryThroughName", "DOOR DASH DELIVERY"), ("FirstMileCharge", "5"),
            ("AfterFirstMileCharge", "1"), ("FirstMile", "3"), ("AdminFirstMileCharge", "6"), ("AdminAfterFirstMileCharge", "1.5"), ("AdminFirstMile", "3"));
        var master = Str(Site.Scalar("select concat_ws('|',Door_Dash_First_Miles_Charge,Door_Dash_After_First_miles_charge,Door_Dash_First_Miles_Value,Admin_First_Miles_Charge,Admin_After_First_miles_charge,Admin_First_Miles_value) from door_dash_charge_admin_master where Delivery_Through_Type_ID=@t and IsActive=1 order by ID desc limit 1", ("@t", type.GetProperty("Id").GetString()))).Split('|').Select(decimal.Parse).ToArray();
        decimal Charge(decimal first, decimal after, decimal value, decimal miles) => first + Math.Max(miles - value, 0) * after;

        // customers order through the app; the merchant app confirms, which books DoorDash
        async Task<string> Order(string through, string miles, string tip)
        {
            var keys = new { AppKey = "ALLAREL-CUSTOMER-APP", AuthKey = "ALLAREL-CUSTOMER-AUTH" };
            var placed = await Site.Client().PostJson("/api/AllarelApi/SaveOrderDetails", new
            {
                keys.AppKey, keys.AuthKey, StoreID = store.ToString(), CustomerID = "0", Order_Source_Type = "APP", DeliveryMethodID = "HOME DELIVERY", Delivery_Through_Type = through, TotalMiles = miles,
                total_Unit_Price = "20", total_Payment_Amount = "20", _objCustDetail = new { Email = "dd@test.local", Firstname = "Dee", Lastname = "Dash", Phone = "5550111" },
                _objShipAdress = new { Address1 = "2 Oak St", City = "Springfield", State = "IL", ZipCode = "62702" }, _ShoppingCart = new[] { new { UpcNumber = "111", ProductName = "Red Wine", Qty = "2", SalesPrice = "10" } }
            }).Json();
            var no = S(placed, "OrderNumber");
            await Site.Client().PostJson("/api/AllarelApi/PaymentCard", new { keys.AppKey, keys.AuthKey, OrderNo = no, storeID = store.ToString(), Amount = "20", tipAmount = tip, pamentType = "CASH ON DELIVERY" });
            Assert.Equal("Success", S(await Site.Client().PostJson("/api/AllarelApi/MrchConfrimOrderDetail", new { StoreID = store.ToString(), OrderNumber = no, Pickup_Instruction = "" }).Json(), "status"));
            return no;
        }
        var (near, far) = (await Order("DOOR DASH DELIVERY", "2", "2"), await Order("DOOR DASH DELIVERY", "7.5", "1"));
        var own = await Order("STORE DELIVERY", "4", "3");
        var day = DateTime.Today.ToString("yyyy-MM-dd");

        var sum = (await c.Post("/AdminArea/GetDoorDashChargeSummary", ("startDate", day), ("endDate", day)).Json()).GetProperty("_objReturn")
            .EnumerateArray().Single(x => x.GetProperty("storeid").GetString() == store.ToString());
        Assert.Equal("2|9.50", sum.GetProperty("totaltransactions").GetString() + "|" + sum.GetProperty("totalmiles").GetString());
        var admin = Charge(master[3], master[4], master[5], 2) + Charge(master[3], master[4], master[5], 7.5m);
        Assert.Equal(admin.ToString("C", new System.Globalization.CultureInfo("en-US")), sum.GetProperty("totaladmincharge").GetString());
        Assert.Equal((admin + 3).ToString("C", new System.Globalization.CultureInfo("en-US")), sum.GetProperty("adminsubtotal").GetString());
        var det = (await c.Post("/AdminArea/GetDoorDashChargeDetails", ("startDate", day), ("endDate", day), ("storeid", store.ToString())).Json()).GetProperty("_objReturn").EnumerateArray().ToList();
        Assert.Equal(new[] { near, far }, det.Select(x => x.GetProperty("orderno").GetString()).OrderBy(x => x == far));
        var farRow = det.Single(x => x.GetProperty("orderno").GetString() == far);
        Assert.Equal(Charge(master[0], master[1], master[2], 7.5m).ToString("C", new System.Globalization.CultureInfo("en-US")), farRow.GetProperty("doordashcharge").GetString());
        Assert.DoesNotContain(det, x => x.GetProperty("orderno").GetString() == own);

        // DoorDash's own summary of the delivery (its import needs the OLE DB provider) is shown beside the charges
        var dd = Str(Site.Scalar("select DoorDash_Orderid from tbl_order_master where OrderNo=@o", ("@o", near)));
        Site.Exec("insert into tbl_doordash_summary (Start_Date,End_Date,Doordash_Id,Storeid,Order_Total,Commision_Total,Dasher_Tip,Total_Charge,OrderNo) values (@d1,@d1,@dd,@s,30,5,2,7,@o)",
            ("@d1", day), ("@dd", dd), ("@s", store), ("@o", near));
        var imp = await c.Post("/AdminArea/GetDoorDashSummaryImportedByStore", ("storeid", store.ToString()), ("startDate", day), ("endDate", day)).Json();
        var line = imp.GetProperty("_objReturn").EnumerateArray().Single();
        Assert.Equal(dd, line.GetProperty("Doordash_Id").GetString());
        Assert.Equal((Charge(master[3], master[4], master[5], 2) + 2).ToString("C", new System.Globalization.CultureInfo("en-US")), line.GetProperty("AdminTotalCharge").GetString());
    }

    // ---------- A22 ----------
    [Fact]
    public async Task GiftCardTemplatesAreAddedEditedReimagedAndDeactivated()
    {
        var c = await Admin();
        var title = Site.Unique("Gift ");
        var png = new byte[] { 0x89, 0x50, 0x4E, 0x47 };
        var save = await (await c.PostAsync("/GiftCard/SaveGiftCard", WithFile(Form(("Title", title), ("Description", "For you"), ("Amount", "25"), ("ExpireDay", "30"), ("IsExpire", "1"), ("IsLifeTime", "0")), "file", "card.png", png))).Content.ReadAsStringAsync();
        Assert.Contains("Record Saved Successfully", save);
        var id = Convert.ToInt64(Site.Scalar("select GiftCardID from gift_card_master where Title=@t", ("@t", title)));
        Assert.EndsWith(".png", Str(Site.Scalar("select Image from gift_card_master where GiftCardID=@i", ("@i", id))));
        var list = (await c.Post("/GiftCard/GetGiftCard").Json()).GetProperty("objGiftCardList").EnumerateArray().Single(x => x.GetProperty("GiftCardID").GetString() == id.ToString());
        Assert.Equal("1", list.GetProperty("IsActive").GetString());

        var upd = await c.Post("/GiftCard/UpdateGiftCard", ("GiftCardID", id.ToString()), ("Title", title + "!"), ("Description", "d"), ("Amount", "40"), ("ExpireDay", "0"), ("IsExpire", "0"), ("IsLifeTime", "1")).Json();
        Assert.Equal("Success", S(upd, "Status"));
        Assert.Equal("40.00|1", Str(Site.Scalar("select concat(Amount,'|',IsLifeTime) from gift_card_master where GiftCardID=@i", ("@i", id))));

        await c.Post("/GiftCard/ActiveGiftCard", ("GiftCardID", id.ToString()), ("IsActive", "inactive"));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select IsActive from gift_card_master where GiftCardID=@i", ("@i", id))));
        await c.Post("/GiftCard/ActiveGiftCard", ("GiftCardID", id.ToString()), ("IsActive", "active"));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select IsActive from gift_card_master where GiftCardID=@i", ("@i", id))));

        // Only jpg/png images are taken; another file is refused and the image stays.
        var img = await (await c.PostAsync("/GiftCard/UpdateImage", WithFile(Form(("GiftCardId", id.ToString()), ("OldImage", "")), "file", "card.gif", png))).Content.ReadAsStringAsync();
        Assert.Contains("Please upload a jpg, jpeg or png image.", img);
        Assert.EndsWith(".png", Str(Site.Scalar("select Image from gift_card_master where GiftCardID=@i", ("@i", id))));

    }

    [Fact]
    public async Task GiftCardActionsNeedAPanelSession()
    {
        var anon = await Site.Client().Post("/GiftCard/GetGiftCard").Json();
        Assert.Equal("Session Expired", S(anon, "ErrorMessage"));
        Assert.Equal(JsonValueKind.Null, anon.GetProperty("objGiftCardList").ValueKind);
    }
}
