using System.Net;
using System.Text.Json;

namespace Allarel.Tests;

// The e-commerce website's API (W1 catalogue, W2 subscribe / sale flyer / ask the seller / gift cards)
// and the payment gateway endpoints (PG1 EPX sale callback and cancel test, PG2 Cygnus/NMI create and refund).
// Tests that switch the payment stand-ins to approve share this collection so that they do not run at the same time.
[Collection("payment stand-ins")]
public class WebsiteApiTests
{
    const string Ec = "/api/ECommerceAPI/";
    const string Api = "/api/AllarelApi/";
    const string Cygnus = "/api/CygnusTransaction/";
    const string AppKey = "ALLAREL-WEBSITE-APP", AuthKey = "ALLAREL-WEBSITE-AUTH";

    /// <summary>
    /// The environment variable supplies only the port, replacing the default.
    /// </summary>
    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Epx = StandIn("ALLAREL_EPX_PORT", 8094);
    static readonly string Nmi = StandIn("ALLAREL_NMI_PORT", 8095);
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);

    static async Task<JsonElement> Call(string path, object body) => await Site.Client().PostJson(path, body).Json();
    /// <summary>
    /// A JSON null becomes a C# null, and any other value keeps its raw text, so numbers compare
    /// with their trailing zeros, such as "2.00". A missing property throws.
    /// </summary>
    static string Str(JsonElement e, string name) => e.GetProperty(name).ValueKind == JsonValueKind.Null ? null : e.GetProperty(name).ToString();
    static List<JsonElement> Rows(JsonElement e, string name) => e.GetProperty(name).EnumerateArray().ToList();
    /// <summary>
    /// The upper bound is exclusive, so the number always has 12 digits.
    /// </summary>
    static long OrderNo() => Random.Shared.NextInt64(100000000000, 999999999999);

    // what a stand-in was sent: the bodies, or "path body" with paths
    static async Task<List<string>> Sent(string standIn, bool withPath = false) =>
        JsonDocument.Parse(await new HttpClient().GetStringAsync(standIn + "/__sent")).RootElement.EnumerateArray()
            .Select(e => (withPath ? e.GetProperty("path").GetString() + " " : "") + e.GetProperty("body").GetString()).ToList();

    static async Task Approve(string standIn, bool on) =>
        Assert.Equal(HttpStatusCode.OK, (await new HttpClient().PostAsync(standIn + "/__approve", new StringContent(on ? "true" : "false"))).StatusCode);

    // A store with one category (8.5% tax), two brands and four items: Merlot 750ML $10 on sale $2 off, Rose 1.5L $20,
    // Shiraz 750ML $15 (second brand), Port out of stock.
    record Shop(long Store, long Cat, long Brand1, long Brand2, string Tag, string Email, Dictionary<string, (long product, long storeItem, string upc)> Items);

    static Shop NewShop()
    {
        // Every name is prefixed with this tag, so this shop's rows can be told apart from all
        // others.
        var tag = Site.Unique("w");
        var email = tag + "@shop.test.local";
        var store = Site.Exec("insert into tbl_storemaster (StoreName,EmailId,City,Status,Latitude,Longititude) values (@n,@e,'Springfield',1,39.8,-89.64)", ("@n", tag + " Liquors"), ("@e", email));
        var cat = Site.Exec("insert into tbl_category_master (Category_Name,ImagePath,Status) values (@n,'cat.png',1)", ("@n", tag + " Wine"));
        var b1 = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,ImagePath,Status) values (@n,@c,'b1.png',1)", ("@n", tag + " Barefoot"), ("@c", cat));
        var b2 = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID,Status) values (@n,@c,1)", ("@n", tag + " Yellowtail"), ("@c", cat));
        Site.Exec("insert into tbl_taxcode_setting (StoreID,CategoryID,TaxCode,Percentage) values (@s,@c,'WINE',8.5)", ("@s", store), ("@c", cat));
        var items = new Dictionary<string, (long, long, string)>();
        foreach (var (name, brand, size, price, qty) in new[] { ("Merlot", b1, "750ML", 10m, 5), ("Rose", b1, "1.5L", 20m, 3), ("Shiraz", b2, "750ML", 15m, 4), ("Port", b2, "1L", 30m, 0) })
        {
            // A random 10-digit UPC, so each run inserts new products.
            var upc = Random.Shared.NextInt64(1000000000, 9999999999).ToString();
            var product = Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,Size,CategoryID,BrandID,ImagePath) values (@u,@n,@z,@c,@b,@i)",
                ("@u", upc), ("@n", tag + " " + name), ("@z", size), ("@c", cat), ("@b", brand), ("@i", name == "Merlot" ? "merlot.png" : ""));
            var storeItem = Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,SalePrice,RegularPrice,Item_Qty,Status) values (@s,@p,@c,@b,@u,@pr,@pr,@q,1)",
                ("@s", store), ("@p", product), ("@c", cat), ("@b", brand), ("@u", upc), ("@pr", price), ("@q", qty));
            items[name] = (product, storeItem, upc);
        }
        // The sale window runs from yesterday to five days ahead, so Merlot is on sale whenever a
        // test reads it.
        Site.Exec("update tbl_product_store_master set Is_In_Sale=1, Discount_Flat=2, Exp_Date_From=now() - interval 1 day, Exp_Date_To=now() + interval 5 day where ProductStoreID=@i", ("@i", items["Merlot"].Item2));
        return new Shop(store, cat, b1, b2, tag, email, items);
    }

    /// <summary>
    /// The tag prefix is removed so the assertions can use the plain item names. The tag itself
    /// keeps rows from other tests and runs out of the results.
    /// </summary>
    static string[] Names(IEnumerable<JsonElement> rows, string field, Shop shop) => rows.Select(r => Str(r, field).Replace(shop.Tag + " ", "")).ToArray();

    // ---------- W1: ECommerceAPI lists ----------

    [Fact]
    public async Task WebsiteListsCategoriesBrandsAndFilteredTopSellingAndOnSaleProducts()
    {
        var shop = NewShop();
        var cats = await Call(Ec + "GetAllCategories", new { AppKey, AuthKey });
        Assert.Equal("Success", Str(cats, "status"));
        var cat = Assert.Single(Rows(cats, "_objReturn"), c => Str(c, "CategoryID") == shop.Cat.ToString());
        Assert.Equal(shop.Tag + " Wine", Str(cat, "CategoryName"));
        Assert.EndsWith("/Images/Category/cat.png", Str(cat, "ImagePath"));

        var brands = await Call(Ec + "GetAllBrands", new { AppKey, AuthKey, CategoryID = shop.Cat.ToString() });
        Assert.Equal(new[] { "Barefoot", "Yellowtail" }, Names(Rows(brands, "_objReturn"), "BrandName", shop).OrderBy(n => n));
        // the same lists for one store
        var storeCats = await Call(Ec + "GetAllCategories", new { AppKey, AuthKey, StoreID = shop.Store.ToString() });
        Assert.Equal(new[] { "Wine" }, Names(Rows(storeCats, "_objReturn"), "CategoryName", shop));
        var storeBrands = await Call(Ec + "GetAllBrands", new { AppKey, AuthKey, StoreID = shop.Store.ToString(), CategoryID = shop.Cat.ToString() });
        Assert.Equal(new[] { "Barefoot", "Yellowtail" }, Names(Rows(storeBrands, "_objReturn"), "BrandName", shop).OrderBy(n => n));

        // 750ML items of the store that are in stock, highest price first
        var filtered = await Call(Ec + "GetHomeFilteredProducts", new { AppKey, AuthKey, StoreId = shop.Store.ToString(), SizeList = new[] { "750ML" }, Sortby = "4" });
        Assert.Equal("Success", Str(filtered, "status"));
        // Only in-stock 750ML items qualify. Sortby 4 puts the highest price first: Shiraz 15,
        // then Merlot 10.
        Assert.Equal(new[] { "Shiraz", "Merlot" }, Names(Rows(filtered, "_objReturn"), "ProductName", shop));
        var cheap = await Call(Ec + "GetHomeFilteredProducts", new { AppKey, AuthKey, StoreId = shop.Store.ToString(), Maxprice = "12", SearchText = shop.Tag });
        // Maxprice 12 keeps Merlot (10) and drops Shiraz (15). SearchText limits the result to
        // this shop's items.
        Assert.Equal(new[] { "Merlot" }, Names(Rows(cheap, "_objReturn"), "ProductName", shop));

        var onSale = await Call(Ec + "GetOnSaleProducts", new { AppKey, AuthKey, StoreId = shop.Store.ToString() });
        var sale = Assert.Single(Rows(onSale, "_objReturn"));
        Assert.Equal(shop.Tag + " Merlot", Str(sale, "Product_Name"));
        Assert.Equal("2.00", Str(sale, "Discount_Flat"));

        var order = OrderNo();
        Site.Exec("insert into tbl_order_master (OrderNo,StoreID,ProcessStatus) values (@o,@s,'Delivered')", ("@o", order), ("@s", shop.Store));
        // Rose appears in two rows (4 and 1) to check that quantities are summed per product.
        Site.Exec("insert into tbl_order_detail (OrderNo,ProductId,UpcCode,Qty) values (@o,@a,'x',4),(@o,@b,'y',1),(@o,@a,'x',1)", ("@o", order), ("@a", shop.Items["Rose"].product), ("@b", shop.Items["Merlot"].product));
        var top = await Call(Ec + "GetTopSellingProducts", new { AppKey, AuthKey, StoreId = shop.Store.ToString() });
        // Quantities are summed over the order's detail rows. Rose has 4 + 1 = 5 and Merlot has 1,
        // so Rose comes first even though Merlot's row sits between Rose's two rows.
        Assert.Equal(new[] { "Rose", "Merlot" }, Names(Rows(top, "_objReturn"), "Product_Name", shop));

        var lookup = await Call(Ec + "GetFilterLookupMaster", new { AppKey, AuthKey, StoreId = shop.Store.ToString(), CategoryID = shop.Cat.ToString() });
        Assert.Equal("Success", Str(lookup, "status"));
        // Port is out of stock and is not counted, so Yellowtail has only Shiraz (1), and Barefoot
        // has Merlot and Rose (2).
        Assert.Equal(new[] { "Barefoot:2", "Yellowtail:1" }, Rows(lookup, "Brands").Select(b => Str(b, "BrandName").Replace(shop.Tag + " ", "") + ":" + Str(b, "BrandItemCount")).OrderBy(b => b));
        Assert.Equal(new[] { "1.5L:1", "750ML:2" }, Rows(lookup, "Sizes").Select(s => Str(s, "Size") + ":" + Str(s, "SizeItemCount")).OrderBy(s => s));
        // The price range covers in-stock items at their regular price. That makes it 10 (Merlot
        // before its discount) to 20 (Rose); Port's 30 is left out.
        Assert.Equal("10.00", Str(lookup, "Minprice"));
        Assert.Equal("20.00", Str(lookup, "Maxprice"));

        // The inactive banner must not be listed.
        Site.Exec("insert into tbl_banner_master (BannerURL,ImagePath,Status,StoreId) values ('https://shop.example/new','new.png',1,@s),('https://shop.example/old','old.png',0,@s)", ("@s", shop.Store));
        var banners = await Call(Ec + "GetAdvertisements", new { AppKey, AuthKey, StoreID = shop.Store.ToString() });
        var banner = Assert.Single(Rows(banners, "_objReturn"));
        Assert.Equal("https://shop.example/new", Str(banner, "BannerURL"));
        Assert.EndsWith("/Images/Banner/new.png", Str(banner, "ImagePath"));
    }

    // ---------- W1: product pages (AllarelApi website actions) ----------

    [Fact]
    public async Task WebsiteProductPagesShowSalePriceTaxSizesAndTheSizesDeposit()
    {
        var shop = NewShop();
        var store = shop.Store.ToString();
        var cat = shop.Cat.ToString();
        // a bottle deposit the store adds to every 750ML item
        var code = Site.Unique("DEP");
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,VirtualProductName,SalePrice,RegularPrice,Item_Qty,Is_VirtualItem,Status) values (@s,0,@c,0,@u,'Bottle deposit',0.10,0.10,99,1,1)", ("@s", shop.Store), ("@c", shop.Cat), ("@u", code));
        Site.Exec("insert into tbl_sizedetails (StoreID,Item_Code,Size,Active_Status) values (@s,@u,'750ML',1)", ("@s", shop.Store), ("@u", code));

        var list = await Call(Api + "GetProductListNewForSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, PageNo = "0", OrderingFalg = "3" });
        Assert.Equal("Success", Str(list, "status"));
        Assert.Equal("3", Str(list, "TotalItemCount"));
        var items = Rows(list, "_objProductList");
        // OrderingFalg 3 sorts by price, lowest first (10, 15, 20). Port is left out as out of
        // stock, and the deposit as a virtual item, which is why TotalItemCount is 3.
        Assert.Equal(new[] { "Merlot", "Shiraz", "Rose" }, Names(items, "ProductName", shop));
        // The list taxes the regular price, not the sale price: Merlot 10 × 8.5% = 0.85, Shiraz 15
        // × 8.5% = 1.275, Rose 20 × 8.5% = 1.7. The product page at the sale price gives 0.68
        // instead.
        Assert.Equal(new[] { "0.85", "1.275", "1.7" }, items.Select(i => Str(i, "TaxAmount")));
        // The deposit is attached only to items whose size has a tbl_sizedetails row for its code:
        // the two 750ML wines, not Rose at 1.5L.
        Assert.Equal(new[] { "Bottle deposit", "Bottle deposit", null }, items.Select(i => i.GetProperty("_objVirtualItem").ValueKind == JsonValueKind.Null ? null : Str(i.GetProperty("_objVirtualItem"), "ProductName")));
        Assert.EndsWith("/Images/Product/merlot.png", Str(items[0], "ImagePath"));
        // Only Merlot has its own image; Rose's is empty and falls back to the category's image.
        // Index 2 is Rose in the price order above.
        Assert.EndsWith("/Images/Category/cat.png", Str(items[2], "ImagePath"));
        var brand2 = await Call(Api + "GetProductListNewForSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, PageNo = "0", BrandID = shop.Brand2.ToString() });
        Assert.Equal(new[] { "Shiraz" }, Names(Rows(brand2, "_objProductList"), "ProductName", shop));

        var byCategory = await Call(Api + "GetProductcatBrandWiseWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, BrandID = "0", PageNo = "0" });
        Assert.Equal("Success", Str(byCategory, "status"));
        Assert.Equal("3", Str(byCategory, "TotalCount"));
        Assert.Equal(new[] { "Merlot", "Rose", "Shiraz" }, Names(Rows(byCategory, "_objProductList"), "ProductName", shop));
        var byBrand = await Call(Api + "GetProductcatBrandWiseWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, BrandID = shop.Brand1.ToString(), PageNo = "0" });
        Assert.Equal(new[] { "Merlot", "Rose" }, Names(Rows(byBrand, "_objProductList"), "ProductName", shop));
        var search = await Call(Api + "GetProductcatBrandWiseWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, BrandID = "0", PageNo = "0", IsFileltring = "1", SearchinText = "rose", Minprice = "0", Maxprice = "0", OrderingFalg = "1" });
        Assert.Equal(new[] { "Rose" }, Names(Rows(search, "_objProductList"), "ProductName", shop));
        // The size list follows the search result, so only Rose's size is listed.
        Assert.Equal(new[] { "1.5L" }, Rows(search, "_objSizeList").Select(s => Str(s, "Size")));

        var sizes = await Call(Api + "GetProductSizeForWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, BrandID = "0" });
        // Port's 1L is not listed because it is out of stock; for the second brand this leaves
        // only Shiraz's 750ML.
        Assert.Equal(new[] { "1.5L", "750ML" }, Rows(sizes, "_objReturn").Select(s => Str(s, "Size")));
        var brandSizes = await Call(Api + "GetProductSizeForWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = cat, BrandID = shop.Brand2.ToString() });
        Assert.Equal(new[] { "750ML" }, Rows(brandSizes, "_objReturn").Select(s => Str(s, "Size")));

        // the product page: sale price and its tax, and the same product in another store
        var outlet = Site.Exec("insert into tbl_storemaster (StoreName,Status,Latitude,Longititude) values (@n,1,39.8,-89.64)", ("@n", shop.Tag + " Outlet"));
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,CategoryID,BrandID,Upc_Code,SalePrice,RegularPrice,Item_Qty,Status) values (@s,@p,@c,@b,@u,11,11,2,1)",
            ("@s", outlet), ("@p", shop.Items["Merlot"].product), ("@c", shop.Cat), ("@b", shop.Brand1), ("@u", shop.Items["Merlot"].upc));
        var page = await Call(Api + "GetProductDetailsWebSite", new { StoreID = store, ShowOtherStores = true, _objProdList = new[] { new { ProductId = shop.Items["Merlot"].product.ToString() } } });
        Assert.Equal("Success", Str(page, "status"));
        var merlot = Assert.Single(Rows(page, "_objProductList"));
        // The sale price is regular minus the flat discount, 10 - 2 = 8.00, and its tax is 8 ×
        // 8.5% = 0.68. This holds only while now() lies inside the sale window NewShop sets.
        Assert.Equal("8.00", Str(merlot, "SalesPrice"));
        Assert.Equal("10.00", Str(merlot, "RegularPrice"));
        Assert.Equal("2", Str(merlot, "Discount"));
        Assert.Equal("0.68", Str(merlot, "TaxAmount"));
        Assert.Equal(shop.Tag + " Liquors", Str(merlot, "StoreName"));
        var elsewhere = Assert.Single(Rows(page, "_objOtherStoreProductList"));
        // The same product in the outlet is listed with the outlet's own price of 11.
        Assert.Equal(shop.Tag + " Outlet|11.00", Str(elsewhere, "StoreName") + "|" + Str(elsewhere, "SalesPrice"));
        Assert.Empty(Rows(page, "_objRelevantProductList"));
        // an item out of stock shows what is in stock in its category, brand and size instead
        Site.Exec("update tbl_product_master set Size='750ML' where ProductID=@p", ("@p", shop.Items["Port"].product));
        var port = await Call(Api + "GetProductDetailsWebSite", new { StoreID = store, _objProdList = new[] { new { ProductId = shop.Items["Port"].product.ToString() } } });
        Assert.Equal(new[] { "Shiraz" }, Names(Rows(port, "_objRelevantProductList"), "ProductName", shop));

    }

    [Fact]
    public async Task CatalogueCallsWithMissingFieldsAreRefused()
    {
        var shop = NewShop();
        var store = shop.Store.ToString();
        foreach (var action in new[] { "GetAllBrands", "GetAllCategories", "GetOnSaleProducts", "GetHomeFilteredProducts" })
        {
            // An empty AppKey is refused in the same way by every catalogue action.
            var r = await Call(Ec + action, new { AppKey = "", AuthKey, StoreId = store });
            Assert.Equal("Failed", Str(r, "status"));
            Assert.Equal("Please Pass The Required Parametrs.", Str(r, "errorMessage"));
        }
        var noCat = await Call(Api + "GetProductListNewForSite", new { AppKey, AuthKey, StoreID = store, CategoryID = "0", PageNo = "0" });
        Assert.Equal("Please Pass The Required Parametrs For CategoryID", Str(noCat, "errorMessage"));
        var noPage = await Call(Api + "GetProductListNewForSite", new { AppKey, AuthKey, StoreID = store, CategoryID = shop.Cat.ToString() });
        Assert.Equal("Please Pass The Required Parametrs For PageNo", Str(noPage, "errorMessage"));
        var noBrand = await Call(Api + "GetProductSizeForWebSite", new { AppKey, AuthKey, StoreID = store, CategoryID = shop.Cat.ToString() });
        Assert.Equal("Failed", Str(noBrand, "status"));
        var noStore = await Call(Api + "GetProductcatBrandWiseWebSite", new { AppKey, AuthKey, CategoryID = shop.Cat.ToString(), BrandID = "0" });
        Assert.Equal("Please Pass All Required Parameter", Str(noStore, "errorMessage"));
        // A store id 100000 past this one is assumed to have no rows.
        var otherStore = await Call(Api + "GetProductListNewForSite", new { AppKey, AuthKey, StoreID = (shop.Store + 100000).ToString(), CategoryID = shop.Cat.ToString(), PageNo = "0" });
        Assert.Equal("Record Not Found !!", Str(otherStore, "errorMessage"));
        var noBanner = await Call(Ec + "GetAdvertisements", new { AppKey, AuthKey, StoreID = store });
        // A fresh store has no banners.
        Assert.Equal("No records found.", Str(noBanner, "errorMessage"));
    }

    // ---------- W2: subscribe, ask the seller, sale flyer ----------

    [Fact]
    public async Task VisitorSubscribesOnceAndAsksTheSellerOncePerProduct()
    {
        var shop = NewShop();
        var email = Site.Unique("fan") + "@test.local";
        var sub = await Call(Ec + "SubscribeUser", new { AppKey, AuthKey, Email = email, StoreID = shop.Store.ToString() });
        Assert.Equal("Success", Str(sub, "status"));
        Assert.Equal(shop.Store, Convert.ToInt64(Site.Scalar("select StoreID from tbl_subscriber where Email=@e and Status=1", ("@e", email))));
        var again = await Call(Ec + "SubscribeUser", new { AppKey, AuthKey, Email = email, StoreID = shop.Store.ToString() });
        Assert.Equal("This Email Is Already Subscribed.", Str(again, "errorMessage"));
        // The repeated subscribe is refused and adds no second row.
        Assert.Equal(1L, Site.Scalar("select count(*) from tbl_subscriber where Email=@e", ("@e", email)));
        var empty = await Call(Ec + "SubscribeUser", new { AppKey, AuthKey, Email = " " });
        Assert.Equal("Failed", Str(empty, "status"));

        var rose = shop.Items["Rose"].storeItem.ToString();
        var ask = await Call(Ec + "AskToSeller", new { AppKey, AuthKey, Email = email, ProductStoreID = rose, Message = "Can you get a case of 6?", AskQty = 6 });
        Assert.Equal("Success", Str(ask, "status"));
        // A new question is stored with Status 0.
        Assert.Equal("Can you get a case of 6?|6|0", Site.Scalar("select concat(Message,'|',AskQty,'|',Status) from ask_to_seller where Email=@e and ProductStoreID=@p", ("@e", email), ("@p", rose)));
        var twice = await Call(Ec + "AskToSeller", new { AppKey, AuthKey, Email = email, ProductStoreID = rose, Message = "again", AskQty = 1 });
        // The same visitor asking again about the same item is refused; asking about another item
        // is accepted.
        Assert.Equal("Failed", Str(twice, "status"));
        var otherItem = await Call(Ec + "AskToSeller", new { AppKey, AuthKey, Email = email, ProductStoreID = shop.Items["Merlot"].storeItem.ToString(), Message = "and this?", AskQty = 2 });
        Assert.Equal("Success", Str(otherItem, "status"));
        Assert.Equal(2L, Site.Scalar("select count(*) from ask_to_seller where Email=@e", ("@e", email)));
    }

    [Fact]
    public async Task VisitorDownloadsTheSaleFlyerTheAdminUploaded()
    {
        // the admin panel's own flyer test deletes the one flyer again, so upload and read it back until the read sees it
        var admin = await Site.LogIn("admin@allarel.local", "admin123");
        JsonElement flyer = default;
        string pdf = null;
        for (int i = 0; i < 3 && pdf == null; i++)
        {
            var form = new MultipartFormDataContent { { new ByteArrayContent("%PDF-1.4 weekly deals\n%%EOF\n"u8.ToArray()), "file", "deals.pdf" } };
            await admin.PostAsync("/AdminArea/SaveSaleFlyer", form);
            flyer = await Call(Ec + "GetSaleFlyer", new { });
            if (Str(flyer, "status") != "Success") continue;
            // Only the path and query are kept, so the download goes through the test client
            // whatever host the returned URL names.
            var download = await Site.Client().GetAsync(new Uri(Str(flyer, "SalFlyerPdfPath")).PathAndQuery);
            if (download.IsSuccessStatusCode) pdf = await download.Content.ReadAsStringAsync();
        }
        Assert.Equal("Success", Str(flyer, "status"));
        Assert.EndsWith("/Images/Sale_Flyer/SaleFlyer.pdf", Str(flyer, "SalFlyerPdfPath"));
        Assert.StartsWith("%PDF-1.4", pdf);
    }

    // ---------- W2: gift cards ----------

    static string GiftCard(decimal amount, bool paid = true, int ageDays = 0, int expiryDays = 30, int lifetime = 0)
    {
        var number = OrderNo().ToString();
        Site.Exec("insert into gift_card_order_details (OrderNo,GiftCardId,GiftCard_Amout,GIFT_Order_Date,Expiry_Day,IsLifeTime,Is_Payment_Done) values (@o,3,@a,now() - interval @d day,@x,@l,@p)",
            ("@o", number), ("@a", amount), ("@d", ageDays), ("@x", expiryDays), ("@l", lifetime), ("@p", paid ? 1 : 0));
        return number;
    }

    [Fact]
    public async Task GiftCardIsVerifiedAndRedeemedUntilItsBalanceIsUsed()
    {
        var card = GiftCard(50m);
        var verify = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = card });
        Assert.Equal("Success", Str(verify, "status"));
        Assert.Equal("50.00", Str(verify, "BalanceAmount"));
        Assert.Equal("3", Str(verify, "GiftCardId"));

        var redeem = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey, GiftCardNumber = card, RedeemAmount = "15", StoreOrderNumber = 4711, CustomerMobile = "5550123", StorePOSID = "POS-7" });
        Assert.Equal("Success", Str(redeem, "status"));
        Assert.Equal("35.00", Str(redeem, "BalanceAmount"));
        // sorderno holds the gift card number, while OrderNo holds the store's order number passed
        // as StoreOrderNumber.
        Assert.Equal("4711|15.00|35.00|5550123|POS-7|1", Site.Scalar("select concat(OrderNo,'|',RedeemAmount,'|',BalanceAmount,'|',RedeemByCustomerId,'|',POSID,'|',Status) from gift_card_redeem_details where sorderno=@c", ("@c", card)));

        var tooMuch = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey, GiftCardNumber = card, RedeemAmount = "40", StoreOrderNumber = 4712 });
        Assert.Equal("Failed", Str(tooMuch, "status"));
        // After the first redemption the balance is 50 - 15 = 35, so asking for 40 is refused with
        // that balance in the message.
        Assert.Equal("You can not redeem more than balance amount 35.00", Str(tooMuch, "errorMessage"));
        var negative = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey, GiftCardNumber = card, RedeemAmount = "-20", StoreOrderNumber = 4714 });
        Assert.Equal("Invalid redeem amount!", Str(negative, "errorMessage"));

        var rest = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey, GiftCardNumber = card, RedeemAmount = "35", StoreOrderNumber = 4713 });
        // 50 - 15 - 35 = 0.00. The refused 40 and -20 were not recorded, so there are two
        // redemption rows.
        Assert.Equal("0.00", Str(rest, "BalanceAmount"));
        var empty = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = card });
        Assert.Equal("Your gift card balance amount is zero!", Str(empty, "errorMessage"));
        Assert.Equal(2L, Site.Scalar("select count(*) from gift_card_redeem_details where sorderno=@c", ("@c", card)));
    }

    [Fact]
    public async Task OnlyAPaidUnexpiredCardWithTheSitesKeysCanBeUsed()
    {
        var unpaid = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = GiftCard(20m, paid: false) });
        Assert.Equal("Gift card purchased process not completed with payment!", Str(unpaid, "errorMessage"));

        var expired = GiftCard(20m, ageDays: 40, expiryDays: 30);
        var late = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey, GiftCardNumber = expired, RedeemAmount = "5", StoreOrderNumber = 1 });
        Assert.Equal("Failed", Str(late, "status"));
        // The card was ordered 40 days ago and expires after 30 days, so the expiry date is 10
        // days ago, formatted MM/dd/yyyy. The test can fail if it runs across midnight.
        Assert.StartsWith("Your gift card expired on " + DateTime.Now.AddDays(-10).ToString("MM/dd/yyyy"), Str(late, "errorMessage"));
        // An expired card records no redemption.
        Assert.Equal(0L, Site.Scalar("select count(*) from gift_card_redeem_details where sorderno=@c", ("@c", expired)));

        // A lifetime card is still valid 400 days after its order, well past the 30 expiry days.
        var lifetime = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = GiftCard(20m, ageDays: 400, expiryDays: 30, lifetime: 1) });
        Assert.Equal("20.00", Str(lifetime, "BalanceAmount"));

        var card = GiftCard(20m);
        var wrongKey = await Call(Ec + "RedeemGiftCard", new { AppKey, AuthKey = "not-the-key", GiftCardNumber = card, RedeemAmount = "5" });
        Assert.Equal("Invalid Request", Str(wrongKey, "errorMessage"));
        var noKey = await Call(Ec + "VerifyGiftCard", new { AppKey = "", AuthKey, GiftCardNumber = card });
        Assert.Equal("Please Pass The Required Parametrs.", Str(noKey, "errorMessage"));
        var unknown = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = "no-such-card" });
        Assert.Equal("Invalid gift card number!", Str(unknown, "errorMessage"));
        // The refused key checks left no redemption behind.
        Assert.Equal(0L, Site.Scalar("select count(*) from gift_card_redeem_details where sorderno=@c", ("@c", card)));
    }

    // ---------- PG1: EPX ----------

    static object EpxResult(string orderNo, string tranNbr, string resp, string amount, string tip = "0") => new
    {
        AppKey, AuthKey, ORDER_NO = orderNo, TRAN_NBR = tranNbr, TRAN_TYPE = "CCE1", AUTH_RESP = resp, AUTH_RESP_TEXT = resp == "00" ? "APPROVAL" : "DECLINED",
        AMOUNT = amount, AUTH_GUID = Site.Unique("G"), AUTH_CODE = resp == "00" ? "123456" : "", BATCH_ID = "1", Tip_Amount = tip,
        AUTH_MASKED_ACCOUNT_NBR = "XXXXXXXXXXXX1111", AUTH_CARD_TYPE = "V",
        Auth = new { CUST_NBR = "9001", MERCH_NBR = "900300", DBA_NBR = "2", TERMINAL_NBR = "21" }
    };

    [Fact]
    public async Task EpxSaleResultIsKeptAndAnApprovedOneCompletesThePaidOrder()
    {
        var shop = NewShop();
        var order = OrderNo();
        var tran = DateTime.Now.ToString("yy") + Random.Shared.Next(100000, 999999); // as the app numbers them: yy + running number
        Site.Exec("insert into tbl_order_master (OrderNo,StoreID,ProcessStatus,Order_Detail_Type,TransactionNumber,Total_Payment_Amount) values (@o,@s,'Pending','ORDER',@t,40)", ("@o", order), ("@s", shop.Store), ("@t", tran));
        Site.Exec("insert into tbl_order_detail (OrderNo,ProductId,UpcCode,Qty,UnitPrice) values (@o,@p,@u,2,20)", ("@o", order), ("@p", shop.Items["Rose"].product), ("@u", shop.Items["Rose"].upc));
        var token = Site.Unique("merchant-device");
        Site.Exec("insert into tbl_mrch_login_details (StoreID,DeivceTokenID,DeviceType) values (@s,@t,'IOS')", ("@s", shop.Store), ("@t", token));
        Site.Exec("insert into tbl_store_setting_details (StoreID,IsNotificationAllowed) values (@s,1)", ("@s", shop.Store));
        object Paid() => Site.Scalar("select concat(IsPayment_Completed,'|',IFNULL(Payment_Type,''),'|',ProcessStatus,'|',Order_Tip_Amount) from tbl_order_master where OrderNo=@o", ("@o", order));
        object Stock() => Site.Scalar("select Item_Qty from tbl_product_store_master where ProductStoreID=@i", ("@i", shop.Items["Rose"].storeItem));

        var declined = await Call(Api + "EPXSaveSaleTransaction", EpxResult(order.ToString(), tran, "05", "40.00"));
        Assert.Equal("Failed", Str(declined, "status"));

        // A declined answer is still stored with its auth fields, but the order stays unpaid.
        Assert.Equal("05|40.00|9001", Site.Scalar("select concat(AUTH_RESP,'|',AUTH_AMOUNT,'|',CUST_NBR) from tbl_epx_transaction_detail where Order_No=@o", ("@o", order.ToString())));
        Assert.Equal("0||Pending|0.00", Paid());
        Assert.Equal(3, Stock());

        // EPX's answer without the order number: the order is found by its transaction number
        var approved = await Call(Api + "EPXSaveSaleTransaction", EpxResult("", tran, "00", "40.00", tip: "4"));
        Assert.Equal("Success", Str(approved, "status"));
        Assert.Equal(order.ToString(), Str(approved, "ORDER_NO"));
        // Both the declined and the approved answers are kept, giving two rows for the order.
        Assert.Equal(2L, Site.Scalar("select count(*) from tbl_epx_transaction_detail where Order_No=@o", ("@o", order.ToString())));
        // The tip is taken from the approved answer (4.00). ProcessStatus stays Pending for a
        // normal ORDER, unlike the GIFTCARD order in the next test.
        Assert.Equal("1|CARD|Pending|4.00", Paid());
        Assert.Equal("CARD|40.00", Site.Scalar("select concat(Payment_Type,'|',Amount) from tbl_payment_details where OrderNumber=@o", ("@o", order)));
        // Stock drops only on approval: 3 - 2 Rose bottles = 1. The declined answer above left it
        // at 3.
        Assert.Equal(1, Stock());
        Assert.Equal("Pending", Site.Scalar("select Process_Status from tbl_order_history_details where OrderNo=@o", ("@o", order)));
        Assert.Contains("Customer Order Details", Site.MailWith("To: " + shop.Email));
        var push = Assert.Single(await Sent(Push, withPath: true), m => m.Contains(token));
        Assert.StartsWith("/push/ios/merchant ", push);
        Assert.Contains("\"Type\":\"NEWORDER\"", push);
        Assert.Contains($"\"OrderNo\":\"{order}\"", push);

        var noKey = await Call(Api + "EPXSaveSaleTransaction", new { AppKey = "", AuthKey, ORDER_NO = order.ToString(), AUTH_RESP = "00" });
        // This message says "Parameters", unlike the catalogue's "Parametrs".
        Assert.Equal("Please Pass The Required Parameters.", Str(noKey, "errorMessage"));
        var noAuth = await Call(Api + "EPXSaveSaleTransaction", new { AppKey, AuthKey, ORDER_NO = order.ToString(), AUTH_RESP = "00", AMOUNT = "40.00" });
        Assert.Equal("Failed", Str(noAuth, "status"));
        // A sale answer without the Auth block is refused and adds no row, so the count stays at
        // 2.
        Assert.Equal(2L, Site.Scalar("select count(*) from tbl_epx_transaction_detail where Order_No=@o", ("@o", order.ToString())));
    }

    [Fact]
    public async Task EpxPaymentOfAGiftCardOrderMakesTheCardUsableOnTheWebsite()
    {
        var shop = NewShop();
        var order = OrderNo().ToString();
        var receiver = Site.Unique("friend") + "@test.local";
        Site.Exec("insert into tbl_order_master (OrderNo,StoreID,ProcessStatus,Order_Detail_Type,email_address,Total_Payment_Amount) values (@o,@s,'Pending','GIFTCARD',@e,25)", ("@o", order), ("@s", shop.Store), ("@e", receiver));
        Site.Exec("insert into gift_card_order_details (OrderNo,GiftCardId,GiftCard_Amout,GIFT_Order_Date,Expiry_Day,IsLifeTime,Is_Payment_Done,StoreId) values (@o,3,25,now(),30,0,0,@s)", ("@o", order), ("@s", shop.Store));
        var before = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = order });
        // The card number is the gift card order's number, and it is refused until payment.
        Assert.Equal("Failed", Str(before, "status"));

        var paid = await Call(Api + "EPXSaveSaleTransaction", EpxResult(order, Site.Unique("T"), "00", "25.00"));
        Assert.Equal("Success", Str(paid, "status"));
        // A GIFTCARD order goes straight to Delivered once paid. Is_Payment_Done is what
        // VerifyGiftCard checks, so the card only becomes usable after this.
        Assert.Equal("1|Delivered", Site.Scalar("select concat(IsPayment_Completed,'|',ProcessStatus) from tbl_order_master where OrderNo=@o", ("@o", order)));
        var after = await Call(Ec + "VerifyGiftCard", new { AppKey, AuthKey, GiftCardNumber = order });
        Assert.Equal("25.00", Str(after, "BalanceAmount"));
        Assert.Contains("Subject: You Have Received A Gift Card", Site.MailWith("To: " + receiver));
    }

    [Fact]
    public async Task EpxCancelTestReachesTheGatewayWhichDeclinesUntilApproved()
    {
        // the tester's call is checked against store 1's EPX settings and an approved sale kept for order "0"
        Site.Exec("insert ignore into tbl_storemaster (StoreID,StoreName,Status,Latitude,Longititude) select 1,'EPX test store',1,39.8,-89.64 where not exists (select 1 from tbl_storemaster where StoreID=1)");
        Site.Exec("insert into tbl_store_setting_details (StoreID,CUST_NBR,MERCH_NBR,DBA_NBR,TERMINAL_NBR) select 1,'9001','900300','2','21' where not exists (select 1 from tbl_store_setting_details where StoreID=1)");
        var guid = Site.Unique("GORIG");
        // The reply is not checked; the row read back below is what shows the sale was kept.
        await Site.Client().PostJson(Api + "TestEPXCancelSave", new
        {
            ORDER_NO = "0", TRAN_TYPE = "CCE1", AUTH_RESP = "00", AUTH_RESP_TEXT = "APPROVAL", AUTH_GUID = guid, AUTH_AMOUNT = "12.00", BATCH_ID = "1", TRAN_NBR = "41",
            Auth = new { CUST_NBR = "9001", MERCH_NBR = "900300", DBA_NBR = "2", TERMINAL_NBR = "21" }
        });
        Assert.Equal("CCE1|00|12.00", Site.Scalar("select concat(TRAN_TYPE,'|',AUTH_RESP,'|',AUTH_AMOUNT) from tbl_epx_transaction_detail where AUTH_GUID=@g and Order_No='0'", ("@g", guid)));

        object Cancel(string origGuid, string tranNbr) => new { AMOUNT = "12.00", TERMINAL_NBR = "21", CUST_NBR = "9001", DBA_NBR = "2", MERCH_NBR = "900300", ORIG_AUTH_GUID = origGuid, TRAN_TYPE = "CCE7", BATCH_ID = "1", TRAN_NBR = tranNbr, CARD_ENT_METH = "Z" };
        try
        {
            await Approve(Epx, false);
            var declined = await Call(Api + "TestEPXCancel", Cancel(guid, "42"));
            Assert.Equal("Failed", Str(declined, "status"));
            Assert.Equal("05", Str(declined.GetProperty("CancelTransaction"), "AUTH_RESP"));
            Assert.Equal("0.00", Str(declined.GetProperty("CancelTransaction"), "AUTH_AMOUNT"));
            Assert.Contains($"AMOUNT=12.00&TERMINAL_NBR=21&DBA_NBR=2&ORIG_AUTH_GUID={guid}&TRAN_TYPE=CCE7&CUST_NBR=9001&BATCH_ID=1&TRAN_NBR=42&MERCH_NBR=900300&CARD_ENT_METH=Z", await Sent(Epx));

            await Approve(Epx, true);
            var approved = await Call(Api + "TestEPXCancel", Cancel(guid, "43"));
            Assert.Equal("Success", Str(approved, "status"));
            var answer = approved.GetProperty("CancelTransaction");
            Assert.Equal("00", Str(answer, "AUTH_RESP"));
            Assert.Equal("12.00", Str(answer, "AUTH_AMOUNT"));
            Assert.Equal("43", Str(answer, "TRAN_NBR"));
            Assert.Equal("9001", Str(answer.GetProperty("Auth"), "CUST_NBR"));

            // without the original sale's GUID the gateway refuses even when approving
            var noGuid = await Call(Api + "TestEPXCancel", Cancel("", "44"));
            Assert.Equal("Failed", Str(noGuid, "status"));
            Assert.Equal("12", Str(noGuid.GetProperty("CancelTransaction"), "AUTH_RESP"));
        }
        finally
        {
            await Approve(Epx, false);
        }
    }

    // ---------- PG2: Cygnus / NMI ----------

    static JsonElement Result(JsonElement r) => r.GetProperty("_objReturn").GetProperty("resultData");

    [Fact]
    public async Task CygnusSaleAndRefundReachTheGatewayWhichDeclinesUntilApproved()
    {
        var user = Site.Unique("merchant");
        try
        {
            await Approve(Nmi, false);
            // the wrapper hands the login, billing and card on to the gateway, which declines until approved
            object Sale() => new { Username = user, Password = "pw1", BillingInfo = new { first_name = "Ann", last_name = "Lee", address1 = "1 Main St", zip = "10001" }, CardInfo = new { type = "sale", amount = "12.34", encrypted_payment = "tok1" } };
            var sale = await Call(Cygnus + "CreateTransaction", Sale());
            // While declining, the wrapper still reports Success; the gateway's verdict is in
            // resultData.response, where 2 is the declined answer and 1 the approved one.
            Assert.Equal("Success|2", Str(sale, "status") + "|" + Str(Result(sale), "response"));
            // The body must start with the username and password. After that each pair is checked
            // on its own, so the remaining fields may come in any order. Spaces in the address are
            // form-encoded as "+".
            Assert.Contains(await Sent(Nmi), b => b.StartsWith($"username={user}&password=pw1&") && new[] { "address1=1+Main+St", "first_name=Ann", "last_name=Lee", "zip=10001", "type=sale", "amount=12.34", "encrypted_payment=tok1" }.All(b.Split('&').Contains));
            await Approve(Nmi, true);
            sale = await Call(Cygnus + "CreateTransaction", Sale());
            Assert.Equal("1|100|sale", string.Join("|", new[] { "response", "response_code", "type" }.Select(k => Str(Result(sale), k))));
            var id = Str(Result(sale), "transactionid");

            var refund = await Call(Cygnus + "RefundTransaction", new { TransactionId = id, Amount = "7.50" });
            Assert.Equal("Success", Str(refund, "status"));
            Assert.Equal("1|100|refund|" + id, string.Join("|", new[] { "response", "response_code", "type", "transactionid" }.Select(k => Str(Result(refund), k))));
            // The refund amount and the sale's transaction id are sent through to the gateway.
            Assert.Contains($"type=refund&security_key=YOUR_SECURITY_KEY&transactionid={id}&amount=7.50&payment=creditcard", await Sent(Nmi));
        }
        finally
        {
            await Approve(Nmi, false);
        }
    }

    [Fact]
    public async Task CygnusRequestsMissingFieldsAreRefusedBeforeTheGateway()
    {
        var user = Site.Unique("merchant");
        var noPassword = await Call(Cygnus + "CreateTransaction", new { Username = user, Password = "", BillingInfo = new { }, CardInfo = new { } });
        var noCard = await Call(Cygnus + "CreateTransaction", new { Username = user, Password = "pw", BillingInfo = new { } });
        var noAmount = await Call(Cygnus + "RefundTransaction", new { TransactionId = user });
        foreach (var r in new[] { noPassword, noCard, noAmount })
        {
            Assert.Equal("Invalid Request", Str(r, "status"));
            Assert.Equal("BadRequest: Params missing", Str(r, "errorMessage"));
        }
        Assert.DoesNotContain(await Sent(Nmi), b => b.Contains(user));
    }

    [Fact]
    public async Task NmiTestRunnersPostTheFixedSaleAndRefundToTheGatewaySetting()
    {
        int Count(List<string> sent, string text) => sent.Count(b => b.Contains(text));
        const string saleBody = "payment=creditcard&type=sale&amount=1.00&ccnumber=4111111111111111&ccexp=1015&cvv=123";
        const string refundBody = "security_key=YOUR_SECURITY_KEY&type=refund&transactionid=9701610178";
        var before = await Sent(Nmi);

        var sale = await (await Site.Client().PostAsync(Cygnus + "runSaleTransaction", null)).Content.ReadAsStringAsync();
        Assert.Contains("type=sale", sale);
        Assert.Contains("response_code=", sale);
        var refund = await (await Site.Client().PostAsync(Cygnus + "runRefundTransaction", null)).Content.ReadAsStringAsync();
        Assert.Contains("transactionid=9701610178", refund);

        var after = await Sent(Nmi);
        Assert.Equal(Count(before, saleBody) + 1, Count(after, saleBody));
        Assert.Equal(Count(before, refundBody) + 1, Count(after, refundBody));
    }
}
