DROP PROCEDURE IF EXISTS SP_Panel_Report;
DELIMITER $$
CREATE PROCEDURE SP_Panel_Report(
  IN _action varchar(10),
  IN _processstatus varchar(50),
  IN _fromdate varchar(30),
  IN _todate varchar(30),
  IN _storeID bigint
)
BEGIN
  -- the store's orders in the given status (delivered) placed between the dates
  -- (1: today's, 2: a chosen range; both come as dates)
  SELECT om.OrderNo AS Orderno, om.ProcessStatus AS OrderStatus, om.Order_Delivary_Type AS DeliveryMethod,
         CONCAT(IFNULL(c.First_Name, ''), ' ', IFNULL(c.Last_Name, '')) AS fname,
         om.Total_Unit_Price AS Unitprice, om.Total_Tax_Amount AS Taxamt, om.Total_Discount AS Discount, om.Total_Payment_Amount AS totalAmt,
         om.Order_Date, om.DelivaryboyID, CONCAT(IFNULL(db.FirstName, ''), ' ', IFNULL(db.LastName, '')) AS delname,
         om.Delivery_Through_Type, om.Dash_Order_Status, om.DhasherBoy_Status, om.Total_GiftCard_Reddem_value
    FROM tbl_order_master om
    LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
    LEFT JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = om.DelivaryboyID
   WHERE om.StoreID = _storeID AND om.ProcessStatus = _processstatus
     AND DATE(om.Order_Date) BETWEEN CAST(_fromdate AS DATE) AND CAST(_todate AS DATE)
   ORDER BY om.Order_Date DESC;
END $$
DELIMITER ;
