DROP PROCEDURE IF EXISTS SP_MrchApp_Get_NewOnGoing_Order_Details;
DELIMITER $$
CREATE PROCEDURE SP_MrchApp_Get_NewOnGoing_Order_Details(
  IN _action int, IN _orderno varchar(50), IN _storeID varchar(50), IN _CustID varchar(50),
  IN _todate varchar(50), IN _fromdate varchar(50), IN _offsetvalue int
)
BEGIN
  -- the merchant app's order lists, 10 a page, newest first, + the count:
  -- 1 new (paid, waiting for the store), 3 ongoing (taken, not yet delivered),
  -- 2 history (delivered, rejected or cancelled) between the dates when given
  DECLARE _store bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _from date DEFAULT COALESCE(STR_TO_DATE(NULLIF(_fromdate, ''), '%Y-%m-%d'), STR_TO_DATE(NULLIF(_fromdate, ''), '%m/%d/%Y'), '1000-01-01');
  DECLARE _to date DEFAULT COALESCE(STR_TO_DATE(NULLIF(_todate, ''), '%Y-%m-%d'), STR_TO_DATE(NULLIF(_todate, ''), '%m/%d/%Y'), '9999-12-31');
  DROP TEMPORARY TABLE IF EXISTS tmp_mrch_orders;
  CREATE TEMPORARY TABLE tmp_mrch_orders AS
    SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Total_Unit_Price,
           om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
           om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name,
           om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State, om.Shipping_Zip, om.email_address,
           om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID, om.DelivaryboyID,
           om.OrderDeliveredDateTime, om.Order_Delivary_Type, om.IsPayment_Completed + 0 AS IsPayment_Completed, om.Payment_Type,
           om.Order_Tip_Amount, om.Self_Pickup_Time, om.Dash_Order_Status, om.DhasherBoy_Status, om.Delivery_Through_Type,
           om.Delivery_Through_Type_ID, om.DoorDash_Orderid, om.DoorDash_Order_URL, om.Dropoff_Instructions,
           om.Pickup_Instructions, om.OfferAmountTotal, om.Order_Detail_Type, om.Total_GiftCard_Reddem_value
      FROM tbl_order_master om
     WHERE om.StoreID = _store
       AND ((_action = 1 AND om.ProcessStatus = 'Pending')
         OR (_action = 3 AND om.ProcessStatus IN ('In Process', 'Assigned', 'Accepted', 'Dispatched'))
         OR (_action = 2 AND om.ProcessStatus IN ('Delivered', 'Not Accept', 'Cancelled')
             AND DATE(om.Order_Date) BETWEEN _from AND _to));
  SELECT * FROM tmp_mrch_orders ORDER BY Order_Date DESC, OrderID DESC LIMIT 10 OFFSET _offsetvalue;
  SELECT COUNT(*) AS _totalCount FROM tmp_mrch_orders;
  DROP TEMPORARY TABLE IF EXISTS tmp_mrch_orders;
END $$
DELIMITER ;
