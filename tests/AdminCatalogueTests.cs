using System.Net;
using System.Text.Json;

namespace Allarel.Tests;

// Admin panel: dashboard (A1), categories (A5), stores (A6), brands (A7), sizes (A8), master products (A9),
// product search / popup edit / move (A10), home-page slider (A16), banners (A17) and the panel AJAX helpers (X1).
public class AdminCatalogueTests
{
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
    static string ImagesDir => Path.Combine(Path.GetDirectoryName(Site.MailDir.TrimEnd('/'))!, "..", "Images");

    static Task<HttpClient> Admin() => Site.LogIn("admin@allarel.local", "admin123");

    // A multipart post as the pages send it (FormData); files = (field, file name, bytes).
    static async Task<HttpResponseMessage> Upload(HttpClient c, string path, (string, string)[] form, params (string field, string name, byte[] data)[] files)
    {
        var content = new MultipartFormDataContent();
        foreach (var (k, v) in form) content.Add(new StringContent(v), k);
        foreach (var (field, name, data) in files)
        {
            // An empty file input is sent as a part with an empty file name.
            var part = new ByteArrayContent(data);
            part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = $"\"{field}\"", FileName = $"\"{name}\"" };
            content.Add(part);
        }
        return await c.PostAsync(path, content);
    }

    static async Task<string> Page(HttpClient c, string path, params (string, string)[] form) =>
        await (await c.Post(path, form)).Content.ReadAsStringAsync();

    static string Str(JsonElement e, string name) => e.GetProperty(name).ToString();
    static object One(string sql, params (string, object)[] args) => Site.Scalar(sql, args);

    static long Category(string name) => Site.Exec("insert into tbl_category_master (Category_Name,Status) values (@n,1)", ("@n", name));
    static long Brand(string name, long cat) => Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", name), ("@c", cat));
    static long Product(string upc, long cat, long brand, string size = "750ML", string image = "") =>
        Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,CategoryID,BrandID,Size,ImagePath,Status) values (@u,@n,@c,@b,@s,@i,1)",
            ("@u", upc), ("@n", "Item " + upc), ("@c", cat), ("@b", brand), ("@s", size), ("@i", image));

    [Fact]
    public async Task A1_dashboard_shows_counts_store_chart_store_list_and_a_stores_selling_chart()
    {
        var c = await Admin();
        var tag = Site.Unique("dash");
        var store = Site.Exec("insert into tbl_storemaster (StoreName,Status,CreateDate,Latitude,Longititude) values (@n,1,now(),39.8,-89.64)", ("@n", tag));
        var cat = Category(tag + "Cat");
        var beer = Category(tag + "Beer");
        // customers order through the app now; the chart's days run from four days ago through today
        async Task<string> AppOrder(params (long cat, string qty)[] cart) => (await Site.Client().PostJson("/api/AllarelApi/SaveOrderDetails", new
        {
            AppKey = "ALLAREL-CUSTOMER-APP", AuthKey = "ALLAREL-CUSTOMER-AUTH", StoreID = store.ToString(), CustomerID = "0", Order_Source_Type = "APP", DeliveryMethodID = "HOME DELIVERY",
            Delivery_Through_Type = "STORE DELIVERY", total_Unit_Price = "30", total_Payment_Amount = "30", _objCustDetail = new { Email = "a1@test.local", Firstname = "Ann", Lastname = "Lee", Phone = "5550111" },
            _objShipAdress = new { Address1 = "2 Oak St", City = "Springfield", State = "IL", ZipCode = "62702" },
            _ShoppingCart = cart.Select(i => new { UpcNumber = "111", ProductName = "Item", Qty = i.qty, SalesPrice = "10", CategoryID = i.cat.ToString() })
        }).Json()).GetProperty("OrderNumber").GetString();
        await AppOrder((cat, "3"), (beer, "1"));
        await AppOrder((cat, "2"));
        foreach (var (order, ago) in new[] { (await AppOrder((beer, "4")), 1), (await AppOrder((cat, "7")), 5) }) // placed earlier
            Site.Exec("update tbl_order_master set Order_Date=now() - interval @d day where OrderNo=@o", ("@o", order), ("@d", ago));

        var page = await (await c.GetAsync("/AdminArea/Index")).Content.ReadAsStringAsync();
        Assert.Matches(@"Stores: <b>[1-9]\d*</b> \| Categories: <b>[1-9]\d*</b>", page);

        var chart = await c.GetAsync("/AdminArea/GetStoreChart").Json();
        Assert.Equal("Success", Str(chart, "status"));
        Assert.Contains(chart.GetProperty("_objReturn").EnumerateArray(), d => Str(d, "StoreDate") == DateTime.Now.ToString("dd/MM/yyyy"));

        Assert.Contains(tag, await Page(c, "/AdminArea/GetAllStores"));

        // each day pairs its own categories (CategoryName, which the page reads) with its quantities
        var days = (await c.Post("/AdminArea/GetStoreSellingChart", ("ID", store.ToString())).Json()).EnumerateArray()
            .Select(d => Str(d, "OrderDate") + " " + string.Join(",", d.GetProperty("CategoryName").EnumerateArray().Zip(d.GetProperty("Qty").EnumerateArray(), (n, q) => n + ":" + q)));
        Assert.Equal(new[] { DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy") + " " + tag + "Beer:4", DateTime.Now.ToString("dd/MM/yyyy") + " " + tag + "Beer:1," + tag + "Cat:5" }, days);
        Assert.Contains("d.CategoryName", page);
    }

    [Fact]
    public async Task Panel_pages_need_the_admin_login_and_a_link_from_the_site()
    {
        var anon = Site.Client();
        Assert.Equal("/Home/Login", (await anon.GetAsync("/AdminArea/Index")).Headers.Location.OriginalString);

        var c = await Admin();
        c.DefaultRequestHeaders.Referrer = null;
        Assert.StartsWith("/Home/Login", (await c.GetAsync("/AdminArea/Category")).Headers.Location.OriginalString);

        // A JSON action posted without a session changes nothing and ends on the login page.
        var name = Site.Unique("anon");
        var r = await Upload(anon, "/AdminArea/CreateCategory", new[] { ("CategoryName", name), ("Title", ""), ("Description", ""), ("DisplayOrder", "") }, ("file", "", Array.Empty<byte>()));
        Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_category_master where Category_Name=@n", ("@n", name))));
    }

    [Fact]
    public async Task A5_admin_adds_edits_and_deletes_a_category_with_its_image()
    {
        var c = await Admin();
        var name = Site.Unique("Cat");
        var form = new[] { ("CategoryName", " " + name + " "), ("Title", "Reds"), ("Description", "Red wines"), ("DisplayOrder", "3") };
        var j = await Upload(c, "/AdminArea/CreateCategory", form, ("file", "red.png", Png)).Json();
        Assert.Equal("Success", Str(j, "status"));
        var id = Convert.ToInt64(One("select CategoryID from tbl_category_master where Category_Name=@n", ("@n", name)));
        var image = (string)One("select ImagePath from tbl_category_master where CategoryID=@i", ("@i", id));
        Assert.EndsWith(".png", image);
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Category", image)));
        Assert.Contains("/Images/Category/" + image, await Page(c, "/AdminArea/CategoryTable"));

        // The same name again is refused; a file that is not an image is not kept.
        j = await Upload(c, "/AdminArea/CreateCategory", form, ("file", "notes.txt", Png)).Json();
        Assert.Equal("Another Category With Same Name is Exist !!", Str(j, "errorMessage"));

        j = await Upload(c, "/AdminArea/EditCategory", new[] { ("catid", id.ToString()), ("CategoryName", name + "X"), ("Title", "T2"), ("Description", "D2"), ("DisplayOrder", "7") },
            ("file", "", Array.Empty<byte>())).Json();
        Assert.Equal("Success", Str(j, "status"));
        Assert.Equal(image, One("select ImagePath from tbl_category_master where CategoryID=@i and Category_Name=@n and Display_Order=7", ("@i", id), ("@n", name + "X")));

        j = await c.Post("/AdminArea/DeleteCategory", ("id", id.ToString()), ("value", "0")).Json();
        Assert.Equal("Record Deleted Successfully !!", Str(j, "errorMessage"));
        Assert.DoesNotContain(name, await Page(c, "/AdminArea/CategoryTable"));
    }

    [Fact]
    public async Task A6_admin_creates_a_store_with_image_activates_it_checks_registration_and_deletes_it()
    {
        var c = await Admin();
        Assert.Contains("<option value=\"14\">Illinois</option>", await (await c.GetAsync("/AdminArea/StoreHome")).Content.ReadAsStringAsync());

        var bad = await Upload(c, "/AdminArea/UploadStoreImage", Array.Empty<(string, string)>(), ("file", "shop.gif", Png)).Json();
        Assert.Equal(JsonValueKind.Null, bad.GetProperty("_status").ValueKind);
        var img = await Upload(c, "/AdminArea/UploadStoreImage", Array.Empty<(string, string)>(), ("file", "shop.png", Png)).Json();
        Assert.Equal("success", Str(img, "_status"));
        var file = Str(img, "errormsg");
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Store", file)));

        var name = Site.Unique("Store");
        var j = await c.Post("/AdminArea/CreateStore", ("StoreName", name), ("POSID", "P1"), ("EmailID", name + "@test.local"), ("MobileNumber", "555"),
            ("Address1", "1 Main"), ("Address2", ""), ("City", "Aurora"), ("State", "14"), ("ZipCode", "60505"), ("Latitude", "41.7"), ("Longititude", "-88.3"), ("ImagePath", file)).Json();
        Assert.Equal("Success", Str(j, "_status"));
        var id = Convert.ToInt64(One("select StoreID from tbl_storemaster where StoreName=@n and stateid=14 and ImagePath=@i and Status=1", ("@n", name), ("@i", file)));
        var list = await Page(c, "/AdminArea/StoreTable");
        Assert.Contains(name, list);
        Assert.Contains("Illinois", list);

        j = await c.Post("/AdminArea/ActiveDeactiveStore", ("id", id.ToString()), ("sts", "0")).Json();
        Assert.Equal("Store DeActivated Successfully !!", Str(j, "errormsg"));
        Assert.Equal(0, Convert.ToInt32(One("select Status from tbl_storemaster where StoreID=@i", ("@i", id))));

        // A new store has no settings yet: registration shows what is still missing.
        var reg = (await c.Post("/AdminArea/StoreRegisterationComplete", ("storeid", id.ToString())).Json()).GetProperty("ListRegDetails")[0];
        Assert.Equal(("YES", "NO", "NO", "NO", "SELF DELIVERY"), (Str(reg, "StoreReg"), Str(reg, "StoreSetting"), Str(reg, "TaxCode"), Str(reg, "DeliveryBoy"), Str(reg, "DeliveryThroughType")));

        Assert.Equal("Success", Str(await c.Post("/AdminArea/DeleteStore", ("id", id.ToString())).Json(), "_status"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_storemaster where StoreID=@i", ("@i", id))));
    }

    [Fact]
    public async Task A7_admin_adds_edits_activates_and_deletes_brands()
    {
        var c = await Admin();
        var tag = Site.Unique("br");
        var cat = Category(tag + "Cat");
        var other = Category(tag + "Other");
        (string, string)[] Form(string name, long category) => new[] { ("txtBrandName", name), ("txtTitle", "T"), ("txtDiscripation", "D"), ("txtDisplayOrder", "2"), ("_CatID", category.ToString()) };

        Assert.Equal("Success", Str(await Upload(c, "/AdminArea/CreateBrand", Form(tag, cat)).Json(), "status"));
        Assert.Equal("Another Brand WIth Same Name is Exist !!", Str(await Upload(c, "/AdminArea/CreateBrand", Form(tag, cat)).Json(), "errorMessage"));
        Assert.Equal("Success", Str(await Upload(c, "/AdminArea/CreateBrand", Form(tag, other)).Json(), "status"));
        var id = Convert.ToInt64(One("select BrandID from tbl_brand_masterr where BrandName=@n and CategoryID=@c", ("@n", tag), ("@c", cat)));

        var logo = tag + ".png";
        var j = await Upload(c, "/AdminArea/EditBrandDetail", Form(tag + "New", cat).Append(("hdnBRandID", id.ToString())).ToArray(), ("file", logo, Png)).Json();
        Assert.Equal("Success", Str(j, "status"));
        Assert.Equal(logo, One("select ImagePath from tbl_brand_masterr where BrandID=@i and BrandName=@n and Title='T' and Display_Order=2", ("@i", id), ("@n", tag + "New")));
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Brand", logo)));
        var table = await Page(c, "/AdminArea/BrandTable");
        Assert.Contains(tag + "New", table);
        Assert.Contains(tag + "Cat", table);

        // A brand that master products use cannot be deactivated.
        Product(tag + "U", cat, id);
        j = await c.Post("/AdminArea/ActiveDeactiveBrand", ("id", id.ToString()), ("sts", "0")).Json();
        Assert.Equal("Sorry, This Brand Can Not Be De- Activate", Str(j, "errorMessage"));
        var free = Convert.ToInt64(One("select BrandID from tbl_brand_masterr where CategoryID=@c", ("@c", other)));
        Assert.Equal("Success", Str(await c.Post("/AdminArea/ActiveDeactiveBrand", ("id", free.ToString()), ("sts", "0")).Json(), "status"));
        Assert.Equal(0, Convert.ToInt32(One("select Status from tbl_brand_masterr where BrandID=@i", ("@i", free))));

        Assert.Equal("Record Deleted Successfully !!", Str(await c.Post("/AdminArea/DeleteBrandPhy", ("id", free.ToString())).Json(), "errorMessage"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_brand_masterr where BrandID=@i", ("@i", free))));
        Assert.Equal("Record Not Deleted Successfully !!", Str(await c.Post("/AdminArea/DeleteBrandPhy", ("id", free.ToString())).Json(), "errorMessage"));
    }

    [Fact]
    public async Task A8_admin_adds_renames_and_deletes_a_size_and_the_rename_reaches_the_products()
    {
        var c = await Admin();
        var size = Site.Unique("SZ");
        Assert.Equal("Success", Str(await c.Post("/AdminArea/CreateSize", ("ID", "0"), ("sizename", size), ("description", "bottle")).Json(), "status"));
        var id = Convert.ToInt64(One("select ID from tbl_size_master where SizeName=@s", ("@s", size)));
        Assert.Contains(size, await Page(c, "/AdminArea/SizeTabletemp"));
        Assert.Contains("value=\"bottle\"", await Page(c, "/AdminArea/SizeTable", ("id", id.ToString())));
        Assert.Contains($"<option value=\"{size}\">", await (await c.GetAsync("/AdminArea/Product")).Content.ReadAsStringAsync());

        var cat = Category(size + "Cat");
        var product = Product(size + "U", cat, 0, size);
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,Upc_Code,Size,Status) values (900010,@p,@u,@s,1)", ("@p", product), ("@u", size + "U"), ("@s", size));
        Assert.Equal("Success", Str(await c.Post("/AdminArea/CreateSize", ("ID", id.ToString()), ("sizename", size + "B"), ("description", "big")).Json(), "status"));
        Assert.Equal(size + "B", One("select SizeName from tbl_size_master where ID=@i and Descripation='big'", ("@i", id)));
        Assert.Equal(size + "B", One("select Size from tbl_product_master where ProductID=@p", ("@p", product)));
        Assert.Equal(size + "B", One("select Size from tbl_product_store_master where ProductID=@p", ("@p", product)));

        Assert.Equal("Success", Str(await c.Post("/AdminArea/DeleteSize", ("id", id.ToString())).Json(), "status"));
        Assert.Contains("No sizes.", await Page(c, "/AdminArea/SizeTable", ("id", id.ToString())));
    }

    [Fact]
    public async Task A9_admin_adds_a_product_with_thumbnail_and_finds_it_by_category_brand_and_upc()
    {
        var c = await Admin();
        var tag = Site.Unique("pr");
        var cat = Category(tag + "Cat");
        var brand = Brand(tag + "Brand", cat);
        var upc = tag + "1";
        (string, string)[] Form(string name) => new[] { ("cat", cat.ToString()), ("brand", brand.ToString()), ("prodName", name), ("upcCode", upc), ("smalldesc", "short"), ("detaildesc", "long"), ("size", "750ML") };

        var j = await Upload(c, "/AdminArea/CreateProduct", Form("Merlot"), ("file", "m.png", Png)).Json();
        Assert.Equal("Success", Str(j, "status"));
        Assert.Equal(upc + ".png", One("select ImagePath from tbl_product_master where Upc_Code=@u and Product_Name='Merlot' and Status=1", ("@u", upc)));
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Product", upc + ".png")));
        Assert.Equal("UPC Is Allready Exist  !!", Str(await Upload(c, "/AdminArea/CreateProduct", Form("Other")).Json(), "errorMessage"));
        Product(tag + "2", cat, 0);

        var byBrand = await Page(c, "/AdminArea/ProductTable", ("_catID", cat.ToString()), ("_brandID", brand.ToString()));
        Assert.Contains("Merlot", byBrand);
        Assert.DoesNotContain(tag + "2", byBrand);
        var noBrand = await Page(c, "/AdminArea/ProductTable", ("_catID", cat.ToString()), ("_brandID", "0"));
        Assert.Contains(tag + "2", noBrand);
        Assert.DoesNotContain("Merlot", noBrand);
        Assert.Contains("Merlot", await Page(c, "/AdminArea/ProductTableupc", ("upc", upc)));
        Assert.Contains("Merlot", await Page(c, "/AdminArea/Product", ("startform", "1")));
        Site.Exec("update tbl_product_master set Size='' where Upc_Code=@u", ("@u", tag + "2"));
        var noSize = await Page(c, "/AdminArea/ProductTableSize", ("catID", cat.ToString()), ("brandID", "0"));
        Assert.Contains(tag + "2", noSize);
        Assert.DoesNotContain("Merlot", noSize);

        Assert.Equal("Merlot", Str((await c.Post("/AdminArea/ProductDetailByUPC", ("upc", upc)).Json())[0], "ProductName"));
        Assert.Equal(tag + "Brand", Str(await c.Post("/AdminArea/getProductyUpc", ("ID", upc)).Json(), "BrandName"));
    }

    [Fact]
    public async Task A9_admin_edits_a_product_with_gallery_verifies_deactivates_removes_image_and_deletes_it()
    {
        var c = await Admin();
        var tag = Site.Unique("pe");
        var cat = Category(tag + "Cat");
        var brand = Brand(tag + "Brand", cat);
        var upc = tag + "1";
        var id = Product(upc, cat, brand);

        var form = new[] { ("ProductID", id.ToString()), ("cat", cat.ToString()), ("brand", brand.ToString()), ("prodName", "Merlot (Reserve)"), ("upcCode", upc),
            ("smalldesc", "s"), ("detaildesc", "d"), ("size", "1L"), ("galleryfolder", "") };
        var j = await Upload(c, "/AdminArea/EditProduct", form, ("ThumbnailFile", "t.jpg", Png), ("GalleryFiles", "g1.png", Png), ("GalleryFiles", "g2.png", Png)).Json();
        Assert.Equal("Product Updated Successsfuly", Str(j, "errorMessage"));
        var p = (await c.Post("/AdminArea/GetUpdatedProductDetails", ("upc", upc)).Json())[0];
        Assert.Equal(("Merlot Reserve", "1L", upc + ".jpg", upc), (Str(p, "ProductName"), Str(p, "Size"), Str(p, "ImagePath"), Str(p, "GalleryFolder")));
        var gallery = (await c.Post("/AdminArea/GetProductGalleryImages", ("galleryfolder", upc)).Json()).EnumerateArray().Select(x => x.GetString()).ToList();
        Assert.Equal(2, gallery.Count);
        Assert.Equal(gallery[0], (await c.Post("/AdminArea/DeleteProductGalleryImage", ("galleryfolder", upc), ("imagename", gallery[0])).Json()).GetString());
        Assert.Single((await c.Post("/AdminArea/GetProductGalleryImages", ("galleryfolder", upc)).Json()).EnumerateArray());

        Assert.Equal("Product Details Marked As Verified", Str(await c.Post("/AdminArea/UpdateVerifyProductFlag", ("upc", upc), ("productid", id.ToString())).Json(), "errorMessage"));
        Assert.Equal(1, Convert.ToInt32(One("select VerifyFlag from tbl_product_master where ProductID=@i", ("@i", id))));

        j = await c.Post("/AdminArea/RemoveProductImage", ("upcCode", upc), ("productid", id.ToString()), ("oldimage", upc + ".jpg")).Json();
        Assert.Equal("Product Image Removed Successfully", Str(j, "errorMessage"));
        Assert.False(File.Exists(Path.Combine(ImagesDir, "Product", upc + ".jpg")));
        Assert.Equal("", One("select ImagePath from tbl_product_master where ProductID=@i", ("@i", id)));
        Assert.Equal("Please Select Product !!", Str(await c.Post("/AdminArea/RemoveProductImage", ("upcCode", upc), ("productid", "")).Json(), "errorMessage"));

        // An inactive product is kept out of edits and deletion.
        Assert.Equal("Product De-Activated Successfullyy !!", Str(await c.Post("/AdminArea/ActiveDeactiveProduct", ("id", id.ToString()), ("sts", "0")).Json(), "errorMessage"));
        await c.Post("/AdminArea/DeleteProduct", ("id", id.ToString()));
        Assert.Equal(0, Convert.ToInt32(One("select Status from tbl_product_master where ProductID=@i", ("@i", id))));
        await c.Post("/AdminArea/ActiveDeactiveProduct", ("id", id.ToString()), ("sts", "1"));
        Assert.Equal("Record Deleted Successfully !!", Str(await c.Post("/AdminArea/DeleteProduct", ("id", id.ToString())).Json(), "errorMessage"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_product_master where ProductID=@i", ("@i", id))));
    }

    [Fact]
    public async Task A9_admin_lists_products_without_image_and_uploads_one_by_upc()
    {
        var c = await Admin();
        var tag = Site.Unique("pi");
        var cat = Category(tag + "Cat");
        var upc = tag + "1";
        Product(upc, cat, 0);
        Product(tag + "2", cat, 0, image: "has.png");
        var store = Site.Exec("insert into tbl_storemaster (StoreName,Status,Latitude,Longititude) values (@n,1,39.8,-89.64)", ("@n", tag + "Shop"));
        Site.Exec("insert into tbl_product_store_master (StoreID,Upc_Code,Status) values (@s,@u,1)", ("@s", store), ("@u", upc));

        var missing = (await c.Post("/AdminArea/GetProductImage", ("CategoryID", cat.ToString())).Json()).EnumerateArray().Select(x => Str(x, "Upc_Code")).ToList();
        Assert.Equal(new[] { upc }, missing);
        Assert.Equal(tag + "Shop", Str((await c.Post("/AdminArea/GetUpcInStore", ("upc", upc)).Json()).GetProperty("_objReturn")[0], "StoreName"));

        Assert.Equal("No File Selected", Str(await Upload(c, "/AdminArea/UploadFileToServer", new[] { ("upcCode", upc) }).Json(), "errorMessage"));
        Assert.Equal("Success", Str(await Upload(c, "/AdminArea/UploadFileToServer", new[] { ("upcCode", upc) }, ("file", "x.PNG", Png)).Json(), "status"));
        Assert.Equal(upc + ".PNG", One("select ImagePath from tbl_product_master where Upc_Code=@u", ("@u", upc)));
        Assert.Empty((await c.Post("/AdminArea/GetProductImage", ("CategoryID", cat.ToString())).Json()).EnumerateArray());
    }

    [Fact]
    public async Task A10_panel_user_searches_edits_in_the_popup_and_moves_selected_products()
    {
        var c = await Admin();
        var tag = Site.Unique("se");
        var cat = Category(tag + "Cat");
        var brand = Brand(tag + "Brand", cat);
        var to = Category(tag + "To");
        var toBrand = Brand(tag + "ToBrand", to);
        var (u1, u2) = (tag + "1", tag + "2");
        var p1 = Product(u1, cat, brand);
        Product(u2, cat, brand);
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,Status) values (900011,@p,@c,@b,@u,1)", ("@p", p1), ("@c", cat), ("@b", brand), ("@u", u1));

        Assert.Contains("searchProducts", await (await c.GetAsync("/AdminArea/StoreSearchProduct")).Content.ReadAsStringAsync());
        var found = await Page(c, "/ProductSearch/ProductTable", ("name", tag));
        Assert.Contains($"value=\"{u1}\"", found);
        Assert.Contains($"value=\"{u2}\"", found);
        Assert.DoesNotContain("<html", found);

        var popup = await Page(c, "/ProductEdit/Edit", ("upc", u1));
        Assert.Contains($"<option value=\"{cat}\" selected=\"selected\">", popup);
        Assert.Contains($"<option value=\"{brand}\" selected=\"selected\">", popup);

        // Saving the popup with "also move the stores' items" carries the new category and brand to the store items.
        var j = await Upload(c, "/ProductEdit/EditProduct", new[] { ("ProductID", p1.ToString()), ("cat", to.ToString()), ("brand", toBrand.ToString()), ("prodName", "Renamed"),
            ("upcCode", u1), ("smalldesc", ""), ("detaildesc", ""), ("size", "750ML"), ("UpdateStoreProduct", "true") }, ("image", "", Array.Empty<byte>())).Json();
        Assert.Equal("Success", Str(j, "status"));
        Assert.Equal("Renamed", One("select Product_Name from tbl_product_master where ProductID=@p and CategoryID=@c", ("@p", p1), ("@c", to)));
        Assert.Equal(toBrand, Convert.ToInt64(One("select BrandID from tbl_product_store_master where Upc_Code=@u", ("@u", u1))));

        Assert.Contains("moveProducts()", await (await c.GetAsync("/ProductSearch/MoveItemModal")).Content.ReadAsStringAsync());
        Assert.Equal("Please Select Product !!", Str(await c.Post("/ProductSearch/MoveProducts", ("categoryid", cat.ToString()), ("brandid", brand.ToString()), ("upccode", "")).Json(), "errorMessage"));
        j = await c.Post("/ProductSearch/MoveProducts", ("categoryid", cat.ToString()), ("brandid", brand.ToString()), ("upccode", u1 + "," + u2)).Json();
        Assert.Equal("Products Moved Successfully !!", Str(j, "errorMessage"));
        Assert.Equal(2L, Convert.ToInt64(One("select count(*) from tbl_product_master where Upc_Code in (@a,@b) and CategoryID=@c and BrandID=@br", ("@a", u1), ("@b", u2), ("@c", cat), ("@br", brand))));
        Assert.Equal(brand, Convert.ToInt64(One("select BrandID from tbl_product_store_master where Upc_Code=@u", ("@u", u1))));
    }

    [Fact]
    public async Task A10_store_user_opens_the_same_search_page()
    {
        var user = Site.StoreUser("STOREADMIN", 900501);
        var c = await Site.LogIn(user.email, user.password);
        Assert.Contains("searchProducts", await (await c.GetAsync("/Store/StoreSearchProduct")).Content.ReadAsStringAsync());
        Assert.Contains("Record Not Found !!", await Page(c, "/ProductSearch/ProductTable", ("name", Site.Unique("none"))));
    }

    [Fact]
    public async Task A16_admin_manages_up_to_five_slider_images()
    {
        var c = await Admin();
        var tag = Site.Unique("sl");
        var cat = Category(tag + "Cat");
        var link = "http://" + tag + ".example";
        var form = new[] { ("brandid", "0"), ("catid", cat.ToString()), ("displayOrder", "1"), ("itemcode", ""), ("link", link) };
        Site.Exec("delete from tbl_slider_master where Link like 'http://sl%.example%'");
        var count = Convert.ToInt32(One("select count(*) from tbl_slider_master"));
        Assert.True(count < 5, "another slide set fills the slider");

        var j = await Upload(c, "/AdminArea/Create", form, ("file", tag + ".png", Png)).Json();
        Assert.Equal("Success", Str(j, "status"));
        var id = Convert.ToInt64(One("select ImageID from tbl_slider_master where Link=@l and CategoryID=@c and ImagePath=@i and Status=1", ("@l", link), ("@c", cat), ("@i", tag + ".png")));
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Slider", tag + ".png")));
        Assert.Contains(tag + "Cat", await Page(c, "/AdminArea/SliderTable"));

        j = await Upload(c, "/AdminArea/Edit", new[] { ("imgID", id.ToString()), ("brandid", "0"), ("catid", cat.ToString()), ("displayOrder", "2"), ("itemcode", "UPC9"), ("link", link + "/x") }).Json();
        Assert.Equal("Success", Str(j, "status"));
        Assert.Equal(tag + ".png", One("select ImagePath from tbl_slider_master where ImageID=@i and ItemCode='UPC9' and Display_Order='2'", ("@i", id)));

        await c.Post("/AdminArea/ActiveDeactiveItem", ("id", id.ToString()), ("sts", "0"));
        Assert.Equal(0, Convert.ToInt32(One("select Status from tbl_slider_master where ImageID=@i", ("@i", id))));

        // The slider holds five images at most.
        for (var i = Convert.ToInt32(One("select count(*) from tbl_slider_master")); i < 5; i++)
            Site.Exec("insert into tbl_slider_master (ImagePath,Link,Status) values ('f.png',@l,1)", ("@l", link + "/fill"));
        j = await Upload(c, "/AdminArea/Create", form, ("file", tag + "6.png", Png)).Json();
        Assert.Equal("You can add only 5 slider", Str(j, "errorMessage"));
        Site.Exec("delete from tbl_slider_master where Link=@l", ("@l", link + "/fill"));

        Assert.Equal("Record Deleted Successfully !!", Str(await c.Post("/AdminArea/DeleteItem", ("id", id.ToString())).Json(), "errorMessage"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_slider_master where ImageID=@i", ("@i", id))));
    }

    [Fact]
    public async Task A17_admin_adds_edits_deactivates_and_deletes_banners()
    {
        var c = await Admin();
        var url = "http://" + Site.Unique("ban") + ".example";
        var j = await Upload(c, "/AdminArea/CreateBanner", new[] { ("txtBannerURL", url) }, ("file", "b.gif", Png)).Json();
        Assert.Equal("Only image files (jpg, jpeg, png) are allowed.", Str(j, "errorMessage"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_banner_master where BannerURL=@u", ("@u", url))));

        j = await Upload(c, "/AdminArea/CreateBanner", new[] { ("txtBannerURL", url) }, ("file", "b.png", Png)).Json();
        Assert.Equal("Success", Str(j, "status"));
        var id = Convert.ToInt64(One("select BannerId from tbl_banner_master where BannerURL=@u and Status=1", ("@u", url)));
        var image = (string)One("select ImagePath from tbl_banner_master where BannerId=@i", ("@i", id));
        Assert.True(File.Exists(Path.Combine(ImagesDir, "Banner", image)));
        Assert.Contains(url, await Page(c, "/AdminArea/BannerTable"));

        Assert.Equal("Success", Str(await Upload(c, "/AdminArea/EditBanner", new[] { ("imgID", id.ToString()), ("txtBannerURL", url + "/new") }).Json(), "status"));
        Assert.Equal(image, One("select ImagePath from tbl_banner_master where BannerId=@i and BannerURL=@u", ("@i", id), ("@u", url + "/new")));

        j = await c.Post("/AdminArea/ActiveDeactiveItemBanner", ("id", id.ToString()), ("sts", "0")).Json();
        Assert.Equal("Banner DeActivated Successfully !!", Str(j, "errorMessage"));
        Assert.Equal("Record Deleted Successfully !!", Str(await c.Post("/AdminArea/DeleteBanner", ("id", id.ToString())).Json(), "errorMessage"));
        Assert.Equal(0L, Convert.ToInt64(One("select count(*) from tbl_banner_master where BannerId=@i", ("@i", id))));
    }

    [Fact]
    public async Task X1_session_check_and_brand_dropdown_helpers()
    {
        var c = await Admin();
        Assert.True((await c.GetAsync("/AdminArea/checkSession").Json()).GetProperty("sessionValue").GetBoolean());
        await c.GetAsync("/Home/logout");
        Assert.False((await c.GetAsync("/AdminArea/checkSession").Json()).GetProperty("sessionValue").GetBoolean());
        c = await Admin();

        var tag = Site.Unique("x1");
        var cat = Category(tag + "Cat");
        var b = Brand(tag + "B", cat);
        var a = Brand(tag + "A", cat);
        Brand(tag + "Elsewhere", Category(tag + "Other"));
        foreach (var ctl in new[] { "AdminArea", "ProductEdit", "ProductSearch" })
        {
            var brands = (await c.Post($"/{ctl}/GetBrandList", ("_id", cat.ToString())).Json()).EnumerateArray().Select(x => (Str(x, "brandID"), Str(x, "brandName")));
            Assert.Equal(new[] { (a.ToString(), tag + "A"), (b.ToString(), tag + "B") }, brands);
        }
    }
}
