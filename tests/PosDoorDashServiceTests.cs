using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Allarel.Tests;

// POS local client (POS1, POS2), DoorDash (DD1), the Windows scheduler service (SVC1) and the developer data-fix scripts (X2).
public class PosDoorDashServiceTests
{
    const string Api = "/api/AllarelApi/";
    const string FixedDoorDashOrder = "1999912020050118"; // CreateDorrDashDelivery always sends this order

    /// <summary>
    /// The port comes from the environment variable when it is set, otherwise from the default
    /// given here.
    /// </summary>
    static string StandIn(string env, int port) => "http://127.0.0.1:" + (Environment.GetEnvironmentVariable(env) ?? port.ToString());
    static readonly string Push = StandIn("ALLAREL_PUSH_PORT", 8091);
    static readonly string DoorDash = StandIn("ALLAREL_DOORDASH_PORT", 8096);

    /// <summary>
    /// Random 10-digit UPCs and 12-digit order numbers keep runs apart on a shared database without
    /// cleanup.
    /// </summary>
    static string Upc() => Random.Shared.NextInt64(1000000000, 9999999999).ToString();
    static long OrderNo() => Random.Shared.NextInt64(100000000000, 999999999999);

    /// <summary>
    /// POSID and email are made unique so that a lookup by POSID finds only this store.
    /// </summary>
    static (long id, string posId, string email) NewStore()
    {
        var posId = Site.Unique("POS");
        var email = Site.Unique("shop") + "@test.local";
        var id = Site.Exec("insert into tbl_storemaster (StoreName,POSID,Address1,City,ZipCode,EmailId,MobileNumber,Latitude,Longititude) values (@n,@p,'1 Main St','Springfield','62701',@e,'5550100',39.8,-89.64)",
            ("@n", Site.Unique("Store ")), ("@p", posId), ("@e", email));
        return (id, posId, email);
    }

    static long Product(string upc, string name, int categoryId = 5, int brandId = 900006) =>
        Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,Size,CategoryID,BrandID) values (@u,@n,'750ML',@c,@b)", ("@u", upc), ("@n", name), ("@c", categoryId), ("@b", brandId));

    /// <summary>
    /// ProductID starts at 0. The upload test checks that it is filled in from the catalogue row.
    /// </summary>
    static void StoreItem(long storeId, string upc, decimal price, int qty) =>
        Site.Exec("insert into tbl_product_store_master (StoreID,ProductID,Upc_Code,SalePrice,Item_Qty) values (@s,0,@u,@p,@q)", ("@s", storeId), ("@u", upc), ("@p", price), ("@q", qty));

    static object Item(long storeId, string upc, string col) =>
        Site.Scalar($"select {col} from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", storeId), ("@u", upc));

    /// <summary>
    /// Every order has two detail lines, 2 x Red Wine at 10 and 1 x Gin at 8.50, a payment total of
    /// 30.50 and a tip of 2. Later asserts rely on these numbers: 3 items, a tip of 200 cents, and
    /// "30.50".
    /// </summary>
    static void Order(long orderNo, long storeId, string status, long customerId = 0, string street = "2 Oak St")
    {
        Site.Exec("insert into tbl_order_master (OrderNo,StoreID,CustomerID,ProcessStatus,Total_Payment_Amount,Order_Tip_Amount,Shipping_First_name,Shipping_Last_name,Shipping_Address1,Shipping_City,Shipping_State,Shipping_Zip,email_address,phone_number,Order_Delivary_Type) " +
                  "values (@o,@s,@c,@st,30.50,2,'Ann','Lee',@street,'Springfield','IL','62702','ann@test.local','5550101','Delivery')",
            ("@o", orderNo), ("@s", storeId), ("@c", customerId), ("@st", status), ("@street", street));
        Site.Exec("insert into tbl_order_detail (OrderNo,ProductId,UpcCode,Qty,UnitPrice,Product_Name) values (@o,0,'1000001',2,10,'Red Wine'),(@o,0,'1000002',1,8.50,'Gin')", ("@o", orderNo));
    }

    static async Task<JsonElement> Call(string action, object body) => await Site.Client().PostJson(Api + action, body).Json();

    /// <summary>
    /// The local server at that address records each request it receives. Each entry is turned into
    /// "path body", so callers match on the path followed by a space.
    /// </summary>
    static async Task<List<string>> Sent(string standIn)
    {
        var json = await new HttpClient().GetStringAsync(standIn + "/__sent");
        return JsonDocument.Parse(json).RootElement.EnumerateArray().Select(e => e.GetProperty("path").GetString() + " " + e.GetProperty("body").GetString()).ToList();
    }

    // The mails in the pickup folder sent to this address, bodies decoded.
    static List<string> MailsTo(string email)
    {
        Site.MailWith(email);
        return Directory.GetFiles(Site.MailDir).Select(File.ReadAllText).Where(m => m.Contains("To: " + email)).Select(m =>
        {
            // The headers end at the first blank line. A base64 body is decoded after all
            // whitespace is removed, because line breaks would break Convert.FromBase64String. Any
            // other mail is returned as it is.
            var gap = Regex.Match(m, "\r?\n\r?\n");
            var head = m[..gap.Index];
            return head.Contains("Content-Transfer-Encoding: base64") ? head + Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(m[gap.Index..], "\\s", ""))) : m;
        }).ToList();
    }

    // ---------- POS1 ----------

    [Fact]
    public async Task PosClientReadsItsIntervalAndCategoriesAndUploadsInventory()
    {
        var (storeId, posId, _) = NewStore();
        // The interval is stored as text and must come back unchanged as the string "20".
        Site.Exec("insert into tbl_store_setting_details (StoreID,MinutesForItemUpdate) values (@s,'20')", ("@s", storeId));
        // Category 33 is marked deleted, so only 31 and 32 may be returned. The result is sorted
        // before comparing because its order is not fixed.
        Site.Exec("insert into tbl_store_category_ids_for_data_upload (storeid,posid,CategoryID,IsDeleted) values (@s,@p,31,0),(@s,@p,32,0),(@s,@p,33,1)", ("@s", storeId), ("@p", posId));
        // The four UPCs cover four cases: in the catalogue but not on the shelf, on the shelf,
        // unknown to the catalogue, and on the shelf but missing from the upload.
        string inCatalogue = Upc(), onShelf = Upc(), unknown = Upc(), notUploaded = Upc();
        var productId = Product(inCatalogue, "Red Wine", 41, 900042);
        Product(onShelf, "White Wine");
        StoreItem(storeId, onShelf, 5m, 3);
        StoreItem(storeId, notUploaded, 9m, 7);

        var minutes = await Call("GetUpdateMinutesDetails", new { POSID = posId });
        Assert.Equal("Success", minutes.GetProperty("Status").GetString());
        Assert.Equal("20", minutes.GetProperty("TimeForItemUpdate").GetString());
        Assert.Equal(storeId.ToString(), minutes.GetProperty("StoreID").GetString());
        foreach (var action in new[] { "GetCategories", "POSLocalGetCategoryList" })
        {
            var cats = await Call(action, new { POSID = posId });
            Assert.Equal("Success", cats.GetProperty("status").GetString());
            Assert.Equal(new[] { "31", "32" }, cats.GetProperty("_objReturn").EnumerateArray().Select(c => c.GetProperty("CategoryID").GetString()).OrderBy(c => c));
        }

        var slot = Site.Unique("slot");
        // The last item sets islastLot to "1". That closes the slot, and any store item not
        // uploaded in it is then zeroed.
        var upload = await Call("UploaData", new
        {
            POSID = posId, slotNumber = slot,
            _objItemList = new[]
            {
                new { itemCode = inCatalogue, itemName = "Red Wine", salePrice = "12.50", stockQty = "4", itemsize = "750ML", category = "Wine", brandname = "B", isVirtual = "0", islastLot = "0" },
                new { itemCode = onShelf, itemName = "White Wine", salePrice = "7.25", stockQty = "6", itemsize = "1L", category = "Wine", brandname = "B", isVirtual = "0", islastLot = "0" },
                new { itemCode = unknown, itemName = "New Gin", salePrice = "20", stockQty = "2", itemsize = "1L", category = "Gin", brandname = "G", isVirtual = "0", islastLot = "1" },
            }
        });
        Assert.Equal("Success", upload.GetProperty("status").GetString());

        Assert.Equal(12.50m, Item(storeId, inCatalogue, "SalePrice"));
        Assert.Equal(4, Item(storeId, inCatalogue, "Item_Qty"));
        Assert.Equal((int)productId, Item(storeId, inCatalogue, "ProductID"));
        Assert.Equal(41, Item(storeId, inCatalogue, "CategoryID"));
        Assert.Equal(7.25m, Item(storeId, onShelf, "SalePrice"));
        Assert.Equal(6, Item(storeId, onShelf, "Item_Qty"));
        Assert.Equal(0, Item(storeId, notUploaded, "Item_Qty")); // the last lot zeroes what the POS no longer has
        Assert.Null(Item(storeId, unknown, "Item_Qty"));
        var waiting = Site.Scalar("select ProductID from tbl_product_master_newitems where StoreID=@s and upc_code=@u and Status=1 and Product_Name='New Gin'", ("@s", storeId), ("@u", unknown));
        // the admin approves it (A12) and it reaches the store with the stock and size the POS sent
        var admin = await Site.LogIn("admin@allarel.local", "admin123");
        // The admin approves with category 31, brand 0 and an empty size. The store row must still
        // get the quantity 2 and the size "1L" that the POS sent.
        await admin.Post("/AdminArea/MoveProducttoProductMaster", ("ids", waiting.ToString()), ("cat", "31"), ("brand", "0"), ("size", ""));
        Assert.Equal("2|1L", Site.Scalar("select concat(Item_Qty,'|',Size) from tbl_product_store_master where StoreID=@s and Upc_Code=@u", ("@s", storeId), ("@u", unknown)));
        // The first update log row counts the three items in this upload.
        Assert.Equal(3, Convert.ToInt32(Site.Scalar("select TotalRecors from tbl_inventor_upate_detail where StoreID=@s order by ID limit 1", ("@s", storeId))));
        // After the last lot, the temporary UPC list for the store must be empty.
        Assert.Equal(0L, Site.Scalar("select count(*) from store_inv_update_temp_upc_list where storeid=@s", ("@s", storeId)));
    }

    [Fact]
    public async Task UploadAppliesTheStoresBulkPriceRuleAndSkipsItemsAlreadyWaitingForApproval()
    {
        var (storeId, posId, _) = NewStore();
        // The rule row holds PriceValue 1.50 and Endwithvalue 99. The assert below expects a POS
        // price of 10 to become 11.99.
        Site.Exec("insert into tbl_bulk_price_update_setting (StoreID,POSID,Type,PriceValue,Endwithvalue,PercentageType,OprationType,IsActive) values (@s,@p,'D','1.50','99','MARGIN','INCREASE',1)", ("@s", storeId), ("@p", posId));
        string onShelf = Upc(), unknown = Upc();
        Product(onShelf, "Rum");
        StoreItem(storeId, onShelf, 5m, 1);
        var items = new[]
        {
            new { itemCode = onShelf, itemName = "Rum", salePrice = "10", stockQty = "-3", itemsize = "1L", category = "", brandname = "", isVirtual = "0", islastLot = "0" },
            new { itemCode = unknown, itemName = "Vodka", salePrice = "10", stockQty = "1", itemsize = "1L", category = "", brandname = "", isVirtual = "0", islastLot = "0" },
        };
        // The same slot is uploaded twice to prove that the unknown UPC is queued for approval
        // only once (the count of 1 below).
        for (int i = 0; i < 2; i++)
            Assert.Equal("Success", (await Call("UploaData", new { POSID = posId, slotNumber = "1", _objItemList = items })).GetProperty("status").GetString());

        Assert.Equal(11.99m, Item(storeId, onShelf, "SalePrice")); // 10 + 1.50, ending in .99
        Assert.Equal(0, Item(storeId, onShelf, "Item_Qty"));        // negative POS stock is kept as 0
        Assert.Equal(1L, Site.Scalar("select count(*) from tbl_product_master_newitems where StoreID=@s and upc_code=@u", ("@s", storeId), ("@u", unknown)));
    }

    [Fact]
    public async Task PosClientUpdatesStockAndPriceAddsAnItemAndZeroesStock()
    {
        var (storeId, posId, _) = NewStore();
        string a = Upc(), b = Upc(), other = Upc(), newItem = Upc();
        StoreItem(storeId, a, 5m, 1);
        StoreItem(storeId, b, 6m, 2);
        // A second store with stock of 9 checks that zeroing stock touches only the calling POS's
        // store.
        var (otherStore, _, _) = NewStore();
        StoreItem(otherStore, other, 4m, 9);

        var update = await Call("UpdateStockPriceFromPOS", new { POSID = posId, _objItemList = new[] { new { Upc_Code = a, Sale_Price = "13.25", Stock_Qty = "8" }, new { Upc_Code = b, Sale_Price = "6.50", Stock_Qty = "0" } } });
        Assert.Equal("Success", update.GetProperty("status").GetString());
        Assert.Equal(13.25m, Item(storeId, a, "SalePrice"));
        Assert.Equal(8, Item(storeId, a, "Item_Qty"));
        Assert.Equal(6.50m, Item(storeId, b, "SalePrice"));

        var save = await Call("SaveItemInAllaRel", new { POSID = posId, itemCode = newItem, itemName = "Mezcal", salePrice = "30", stockQty = "2", category = "Spirits", itemsize = "750ML", brandname = "M" });
        Assert.Equal("Item Saved Successfully.", save.GetProperty("errorMessage").GetString());
        Assert.Equal(30m, Site.Scalar("select saleprice from tbl_product_master_newitems where StoreID=@s and upc_code=@u", ("@s", storeId), ("@u", newItem)));

        Assert.Equal("Success", (await Call("UpdateStockQtyZero", new { POSID = posId })).GetProperty("status").GetString());
        Assert.Equal(0, Item(storeId, a, "Item_Qty"));
        Assert.Equal(9, Item(otherStore, other, "Item_Qty"));
        Assert.Equal(5000, Convert.ToInt32(Site.Scalar("select TotalUpated from tbl_inventor_upate_detail where StoreID=@s", ("@s", storeId))));

        // This call takes its message in the query string and answers 204 with no body.
        var log = await Site.Client().PostAsync(Api + "AppCheckTableAtInitialTime?_reqmessage=started", null);
        Assert.Equal(HttpStatusCode.NoContent, log.StatusCode);
    }

    [Fact]
    public async Task PosCallsWithoutOrWithAnUnknownPosIdOrABadItemChangeNothing()
    {
        foreach (var action in new[] { "GetUpdateMinutesDetails", "GetCategories", "POSLocalGetCategoryList", "UpdateStockQtyZero", "UploaData" })
        {
            // The actions differ in the case of their status field, so both "status" and "Status"
            // are accepted.
            var r = await Call(action, new { POSID = "", _objItemList = new object[0] });
            Assert.Equal("Failed", r.TryGetProperty("status", out var s) ? s.GetString() : r.GetProperty("Status").GetString());
        }
        var unknown = Site.Unique("NOPOS");
        Assert.Equal("Please Pass Valid POSID.", (await Call("GetUpdateMinutesDetails", new { POSID = unknown })).GetProperty("ErrorMessage").GetString());
        Assert.Equal("Failed", (await Call("UploaData", new { POSID = unknown, _objItemList = new object[0] })).GetProperty("status").GetString());
        Assert.Equal("Please Pass Valid POSID.", (await Call("SaveItemInAllaRel", new { POSID = unknown, itemCode = Upc(), itemName = "X", salePrice = "3", stockQty = "1", category = "C" })).GetProperty("errorMessage").GetString());

        var (storeId, posId, _) = NewStore();
        // The rejected cases are: letters in the code, a five-digit code, a zero price, zero
        // stock, and an empty code. None of them may leave a row waiting for approval.
        foreach (var (code, price, qty) in new[] { ("12345AB", "3", "1"), ("12345", "3", "1"), (Upc(), "0", "1"), (Upc(), "3", "0"), ("", "3", "1") })
        {
            var r = await Call("SaveItemInAllaRel", new { POSID = posId, itemCode = code, itemName = "X", salePrice = price, stockQty = qty, category = "C" });
            Assert.Equal("Failed", r.GetProperty("status").GetString());
        }
        Assert.Equal(0L, Site.Scalar("select count(*) from tbl_product_master_newitems where StoreID=@s", ("@s", storeId)));
    }

    // ---------- POS2 ----------

    [Fact]
    public async Task PosClientPullsPlacedOrdersAndMarksReceiptsPrinted()
    {
        var (storeId, posId, _) = NewStore();
        var (otherStore, otherPos, _) = NewStore();
        long pending = OrderNo(), confirmed = OrderNo(), queued = OrderNo(), elsewhere = OrderNo();
        Order(pending, storeId, "Pending");
        Order(confirmed, storeId, "Confirmed");
        Order(queued, storeId, "In Queue");
        Order(elsewhere, otherStore, "Pending");

        var list = await Call("PosGetBoozeOrderList", new { POSID = posId });
        Assert.Equal("Success", list.GetProperty("status").GetString());
        var orders = list.GetProperty("_objReturn").EnumerateArray().ToList();
        // Only Pending and Confirmed orders of this store are returned, in that order. The In
        // Queue order and the other store's order are left out.
        Assert.Equal(new[] { pending.ToString(), confirmed.ToString() }, orders.Select(o => o.GetProperty("OrderNumber").GetString()));
        Assert.Equal(new[] { "Red Wine", "Gin" }, orders[0].GetProperty("_objItemDetail").EnumerateArray().Select(i => i.GetProperty("ProductName").GetString()));
        Assert.Equal("30.50", orders[0].GetProperty("TotalPaymentAmount").GetString());

        var detail = await Call("PoSGetAllaRelOrderDetails", new { OrderNumber = confirmed.ToString() });
        Assert.Equal("Success", detail.GetProperty("status").GetString());
        Assert.Equal("Confirmed", detail.GetProperty("ProcessStatus").GetString());
        Assert.Equal(2, detail.GetProperty("_objItemDetail").GetArrayLength());
        Assert.Equal("1 Main St", detail.GetProperty("StoreAddress1").GetString());

        Assert.Equal("Success", (await Call("UpdateIsReceiptPrintedFromPOS", new { POSID = posId, OrderNo = pending.ToString() })).GetProperty("status").GetString());
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select Is_Receipt_Printed_In_Pos from tbl_order_master where OrderNo=@o", ("@o", pending))));
        var again = await Call("PosGetBoozeOrderList", new { POSID = posId });
        // Once its receipt is marked printed, the Pending order drops out of the list.
        Assert.Equal(new[] { confirmed.ToString() }, again.GetProperty("_objReturn").EnumerateArray().Select(o => o.GetProperty("OrderNumber").GetString()));

        // another store's POS cannot mark this store's order
        await Call("UpdateIsReceiptPrintedFromPOS", new { POSID = otherPos, OrderNo = confirmed.ToString() });
        // The other store's POS tried to mark this order above. The flag must stay 0 because the
        // order belongs to a different store.
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select Is_Receipt_Printed_In_Pos from tbl_order_master where OrderNo=@o", ("@o", confirmed))));
    }

    [Fact]
    public async Task PosOrderCallsRefuseMissingKeysUnknownPosAndDeliveredOrders()
    {
        Assert.Equal("Failed", (await Call("PosGetBoozeOrderList", new { POSID = "" })).GetProperty("status").GetString());
        Assert.Equal("Store Not Found.", (await Call("PosGetBoozeOrderList", new { POSID = Site.Unique("NOPOS") })).GetProperty("errorMessage").GetString());
        Assert.Equal("Failed", (await Call("PoSGetAllaRelOrderDetails", new { OrderNumber = "" })).GetProperty("status").GetString());
        Assert.Equal("Failed", (await Call("UpdateIsReceiptPrintedFromPOS", new { POSID = "", OrderNo = "1" })).GetProperty("status").GetString());

        var (storeId, _, _) = NewStore();
        var delivered = OrderNo();
        Order(delivered, storeId, "Delivered");
        var r = await Call("PoSGetAllaRelOrderDetails", new { OrderNumber = delivered.ToString() });
        Assert.Equal("This Order Has Been Delivered.", r.GetProperty("errorMessage").GetString());
    }

    // ---------- DD1 ----------

    [Fact]
    public async Task DoorDashQuoteCreateStatusAndCancel()
    {
        var (storeId, _, _) = NewStore();
        // The store charges 2 for the first 2 miles and 1 per mile after that.
        Site.Exec("insert into tbl_store_delivery_through_charge_details (StoreID,Store_FirstMilesCharge,Store_AfterFirstCharge,First_Miles_value,IsActive) values (@s,2,1,2,1)", ("@s", storeId));
        var street = Site.Unique("Quote St ");
        var quote = await Call("GetDoorDashEstimatetion", new
        {
            storeid = storeId.ToString(), order_value = "25", // dollars, as "25.00" would be
            pickup_address = new { street = "1 Main St", city = "Springfield", state = "IL", zip_code = "62701" },
            dropoff_address = new { street, city = "Springfield", state = "IL", zip_code = "62702" },
            Storelatitude = "40.0", Storelongititude = "-89.0", ShipAdressLatitude = "40.05", ShipAdressLongititude = "-89.0"
        });
        Assert.Equal("Success", quote.GetProperty("Status").GetString());
        // 499 cents plus the order value of 25 gives 524 cents, which is shown as "5.24".
        Assert.Equal("5.24", quote.GetProperty("feedollervalue").GetString());     // the stand-in quotes 499 + 25 cents
        var miles = double.Parse(quote.GetProperty("MilesForStoreChargecal").GetString()!);
        // The drop-off is 0.05 degrees of latitude north of the store, about 3.45 miles at roughly
        // 69 miles per degree. The range allows for the distance formula used.
        Assert.InRange(miles, 3.3, 3.6);
        // For example, 3.45 miles gives 2 + 1.45 x 1 = 3.45.
        Assert.Equal((2 + (miles - 2) * 1).ToString("0.00"), quote.GetProperty("StoreDelChargAmount").GetString());
        // The order value of 25 dollars must reach DoorDash as 2500 cents.
        Assert.Contains(await Sent(DoorDash), s => s.StartsWith("/drive/v1/estimates ") && s.Contains(street) && s.Contains("\"order_value\":2500"));

        // The delivery call always uses this fixed order number. Earlier rows are removed so that
        // only this run's order, with its two detail lines, exists.
        Site.Exec("delete from tbl_order_master where OrderNo=" + FixedDoorDashOrder);
        Site.Exec("delete from tbl_order_detail where OrderNo=" + FixedDoorDashOrder);
        var dropoff = Site.Unique("Dash St ");
        Order(long.Parse(FixedDoorDashOrder), storeId, "Confirmed", 0, dropoff);
        var created = await Call("CreateDorrDashDelivery", new { storeid = storeId.ToString() });
        Assert.Equal("Success", created.GetProperty("ourstatus").GetString());
        var deliveryId = created.GetProperty("id").GetString();
        Assert.Equal(deliveryId, Site.Scalar("select DoorDash_Orderid from tbl_order_master where OrderNo=" + FixedDoorDashOrder));
        Assert.Equal(deliveryId, Site.Scalar("select Doordash_OrderNO from tbl_doordash_create_delivery_details where AllaRelOrderNo=" + FixedDoorDashOrder + " order by DetailID desc limit 1"));
        // num_items is 2 + 1 from the detail lines. The tip of 2 is sent as 200 cents.
        Assert.Contains(await Sent(DoorDash), s => s.StartsWith("/drive/v1/deliveries ") && s.Contains(dropoff) && s.Contains("\"num_items\":3") && s.Contains("\"tip\":200"));

        var status = await Call("GetDoordDashDeliveryStatus", new { orderno = FixedDoorDashOrder });
        Assert.Equal("Success", status.GetProperty("status").GetString());
        Assert.Equal("scheduled", status.GetProperty("doordash_delivery_status").GetProperty("status").GetString());

        var cancel = await Call("DoordDashDeliveryCancel", new { orderno = FixedDoorDashOrder, reason_code = "other" });
        Assert.Equal("Success", cancel.GetProperty("status").GetString());
        Assert.Equal("cancelled", Site.Scalar("select Dash_Order_Status from tbl_order_master where OrderNo=" + FixedDoorDashOrder));
        // A second cancel of an order that is already cancelled must fail.
        var twice = await Call("DoordDashDeliveryCancel", new { orderno = FixedDoorDashOrder, reason_code = "other" });
        Assert.Equal("Failed", twice.GetProperty("status").GetString());
    }

    [Fact]
    public async Task DoorDashQuoteWithoutADropoffStreetFailsWithDoorDashsFieldErrors()
    {
        var quote = await Call("GetDoorDashEstimatetion", new
        {
            storeid = "0", order_value = "10",
            pickup_address = new { street = "1 Main St", city = "Springfield", state = "IL", zip_code = "62701" },
            dropoff_address = new { street = "", city = "Springfield", state = "IL", zip_code = "" }
        });
        Assert.Equal("Failed", quote.GetProperty("Status").GetString());
        // DoorDash's field errors are joined with "; " in the order the fields were reported.
        Assert.Equal("dropoff_address street is required; dropoff_address zip_code is required", quote.GetProperty("ErrorMessage").GetString());

        var status = await Call("GetDoordDashDeliveryStatus", new { orderno = OrderNo().ToString() });
        Assert.Equal("Failed", status.GetProperty("status").GetString());
    }

    // ---------- SVC1 ----------

    [Fact]
    public async Task SchedulerServiceMovesADoorDashOrderAlongAndMailsInvoiceAndCancellation()
    {
        var (storeId, _, storeEmail) = NewStore();
        // A unique customer email keeps mails from other tests out of the counts below.
        var custEmail = Site.Unique("cust") + "@test.local";
        var customerId = Site.Exec("insert into tbl_customer_master (First_Name,Last_Name,Email,Phone) values ('Dana','Kim',@e,'5550102')", ("@e", custEmail));
        var merchantToken = Site.Unique("merch-token-");
        Site.Exec("insert into tbl_mrch_login_details (StoreID,DeivceTokenID,DeviceType) values (@s,@t,'ANDROID')", ("@s", storeId), ("@t", merchantToken));
        Site.Exec("insert into tbl_store_setting_details (StoreID,IsNotificationAllowed) values (@s,1)", ("@s", storeId));
        var orderNo = OrderNo();
        Order(orderNo, storeId, "Confirmed", customerId);
        Site.Exec("insert into tbl_payment_details (OrderNumber,Payment_Type,Amount) values (@o,'CARD',30.50)", ("@o", orderNo));
        var body = new { orderNo = orderNo.ToString(), storeID = storeId.ToString(), customerID = customerId.ToString() };
        string Status() => (string)Site.Scalar("select ProcessStatus from tbl_order_master where OrderNo=@o", ("@o", orderNo));

        Assert.Equal("Success", (await Call("OrderAssignedToDasher", body)).GetProperty("status").GetString());
        Assert.Equal("Assigned", Status());
        Assert.Equal("Success", (await Call("DasherDriveOrderPicked", body)).GetProperty("status").GetString());
        Assert.Equal("Dispatched", Status());
        Assert.Equal("Success", (await Call("DaherDriverOrderDelivered", body)).GetProperty("status").GetString());
        Assert.Equal("Delivered", Status());
        Assert.Equal(3, Site.Scalar("select OrderStatus from tbl_order_master where OrderNo=@o", ("@o", orderNo)));
        // Each dasher step adds one history row. Reading them in HistoryID order gives the
        // sequence of steps.
        Assert.Equal("Assigned,Dispatched,Delivered", Site.Scalar("select group_concat(Process_Status order by HistoryID) from tbl_order_history_details where OrderNo=@o", ("@o", orderNo)));

        await Call("SendOrderInvoiceToCustomer", body);
        var invoices = MailsTo(custEmail);
        Assert.Equal(2, invoices.Count);
        Assert.All(invoices, m => Assert.Contains(orderNo.ToString(), m));
        Assert.Contains("Red Wine", invoices[0]);

        await Call("SendOrderCancellationEmailToStore", body);
        // The store's email is unique, so exactly one cancellation mail is expected.
        var cancel = Assert.Single(MailsTo(storeEmail));
        Assert.Contains("Order # : " + orderNo, cancel);
        Assert.Contains("Dana Kim", cancel);
        Assert.Contains(await Sent(Push), s => s.StartsWith("/push/android ") && s.Contains(merchantToken) && s.Contains(orderNo.ToString()));
    }

    [Fact]
    public async Task SchedulerPushesGoToTheDevicesChannel()
    {
        // Unique tokens pick out this test's pushes among everything the push server has recorded.
        string android = Site.Unique("bday-"), ios = Site.Unique("pending-");
        Assert.Equal("Success", (await Call("CustBirthdayOfferNotification", new { Title = "Happy Birthday", Message = "10% off", TokenID = android, DeviceType = "ANDROID" })).GetProperty("status").GetString());
        Assert.Equal("Success", (await Call("PendingOrderNotification", new { Title = "Pending", Message = "An order waits", TokenID = ios, DeviceType = "IOS" })).GetProperty("status").GetString());
        var sent = await Sent(Push);
        Assert.Contains(sent, s => s.StartsWith("/push/android ") && s.Contains(android) && s.Contains("BIRTHDAY_OFFER"));
        Assert.Contains(sent, s => s.StartsWith("/push/ios/merchant ") && s.Contains(ios) && s.Contains("An order waits"));
    }

    [Fact]
    public async Task DasherUpdatesForAMissingOrUnknownOrderChangeNothing()
    {
        Assert.Equal("Failed", (await Call("OrderAssignedToDasher", new { orderNo = "", storeID = "1" })).GetProperty("status").GetString());
        var unknown = OrderNo().ToString();
        var r = await Call("DasherDriveOrderPicked", new { orderNo = unknown, storeID = "1" });
        Assert.Equal("Order #" + unknown + " Not Found.", r.GetProperty("errorMessage").GetString());
        // No history row may be written for an order that does not exist.
        Assert.Equal(0L, Site.Scalar("select count(*) from tbl_order_history_details where OrderNo=@o", ("@o", unknown)));
    }

    // ---------- X2 ----------

    [Fact]
    public async Task DeveloperDataFixScriptsRunAsWritten()
    {
        // AllarelApi.UpdateData: categories and brands per UPC from temp_prod_master
        var category = Random.Shared.Next(100000, 999999);
        string a = Upc(), b = Upc();
        Product(a, "A");
        Product(b, "B");
        var (storeId, _, _) = NewStore();
        StoreItem(storeId, a, 3m, 1);
        var brandA = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID) values (@n,@c)", ("@n", Site.Unique("Brand")), ("@c", category));
        var brandB = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID) values (@n,@c)", ("@n", Site.Unique("Brand")), ("@c", category));
        // Both UPCs get the same random category but different brands. UpdateData must copy both
        // values onto each product.
        Site.Exec("insert into temp_prod_master (UPC,CategoryId,BrandId) values (@a,@c,@x),(@b,@c,@y)", ("@a", a), ("@b", b), ("@c", category), ("@x", brandA), ("@y", brandB));

        Assert.Equal("Success", (await Call("UpdateData", new { CategoryID = category.ToString(), limit = "10", _oofset = "0" })).GetProperty("status").GetString());
        Assert.Equal((int)brandB, Site.Scalar("select BrandID from tbl_product_master where Upc_Code=@u", ("@u", b)));

        Assert.Equal(category, Site.Scalar("select CategoryID from tbl_product_store_master where Upc_Code=@u", ("@u", a)));
        // TotalUpdate counts the two UPCs listed for this category.
        Assert.Equal(2, Site.Scalar("select TotalUpdate from temp_update_log where CatID=@c", ("@c", category.ToString())));

        // Store.UpdateCatwegoryid: a product without category takes its brand's category; with no session it changes nothing and sends to login
        var brandId = Site.Exec("insert into tbl_brand_masterr (BrandName,CategoryID) values (@n,@c)", ("@n", Site.Unique("Brand")), ("@c", category));
        var c = Upc();
        // CategoryID is left NULL so the fix has a value to fill in from the brand.
        Site.Exec("insert into tbl_product_master (Upc_Code,Product_Name,CategoryID,BrandID) values (@u,'C',NULL,@b)", ("@u", c), ("@b", brandId));
        var fix = await Site.Client().GetAsync("/Store/UpdateCatwegoryid");
        Assert.Equal(HttpStatusCode.Redirect, fix.StatusCode);
        // With no session the fix only redirects, so the category must still be NULL.
        Assert.IsType<DBNull>(Site.Scalar("select CategoryID from tbl_product_master where Upc_Code=@u", ("@u", c)));
        // The store owner is created for the store made above, so this login has a store session.
        var owner = Site.StoreUser("STOREADMIN", (int)storeId);
        var store = await Site.LogIn(owner.email, owner.password);
        Assert.Equal(HttpStatusCode.OK, (await store.GetAsync("/Store/UpdateCatwegoryid")).StatusCode);
        Assert.Equal(category, Site.Scalar("select CategoryID from tbl_product_master where Upc_Code=@u", ("@u", c)));

        // The image scripts read fixed Windows folders, which do not exist here
        foreach (var script in new[] { "/Store/GetImage", "/Store/UploadImageWithFieRename" })
            Assert.Equal(HttpStatusCode.InternalServerError, (await store.GetAsync(script)).StatusCode);

    }
}
