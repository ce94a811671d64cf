DROP PROCEDURE IF EXISTS SP_MrchApp_Get_Customer_Order_Details;
DELIMITER $$
CREATE PROCEDURE SP_MrchApp_Get_Customer_Order_Details(
  IN _action int, IN _orderno varchar(50), IN _storeID varchar(50), IN _CustID varchar(50)
)
BEGIN
  -- one order as the merchant app shows it: 1 the order, 2 its items, 3 coupons, 4 payments, 5 status log,
  -- 6 rating, 7 the customer, 8 the DoorDash dasher, 9 offers applied
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED);
  IF _action = 1 THEN
    SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Total_Unit_Price,
           om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
           om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name,
           om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State, om.Shipping_Zip, om.email_address,
           om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID, om.DelivaryboyID,
           om.OrderDeliveredDateTime, om.Order_Delivary_Type, om.IsPayment_Completed + 0 AS IsPayment_Completed, om.Payment_Type,
           om.Order_Tip_Amount, om.Self_Pickup_Time, om.Self_Pickup_Charge, om.Dash_Order_Status, om.DhasherBoy_Status,
           om.Delivery_Through_Type, om.Delivery_Through_Type_ID, om.DoorDash_Orderid, om.DoorDash_Order_URL,
           om.Order_Source_Type, om.OfferAmountTotal, om.Dropoff_Instructions, om.Pickup_Instructions, om.Order_Detail_Type,
           om.Total_GiftCard_Reddem_value
      FROM tbl_order_master om WHERE om.OrderNo = _ono;
  ELSEIF _action = 2 THEN
    SELECT b.BrandName, c.Category_Name, od.CategoryID, od.BrandID, od.ProductId AS ProductID, od.UpcCode AS Upc_Code,
           od.Tax_Amount, od.Discount, od.Deposit_Amount, od.UnitPrice, od.Qty, od.IsVirtual, od.Product_Name, p.Size AS size
      FROM tbl_order_detail od
      LEFT JOIN tbl_brand_masterr b ON b.BrandID = od.BrandID
      LEFT JOIN tbl_category_master c ON c.CategoryID = od.CategoryID
      LEFT JOIN tbl_product_master p ON p.ProductID = od.ProductId
     WHERE od.OrderNo = _ono;
  ELSEIF _action = 3 THEN
    SELECT cr.StoreID, cr.OrderNo, cr.CustomerID, cr.CouponID, cr.CouponValue, cr.CouponRedeemValue, cr.RedeemDate, cr.ValueFlag
      FROM tbl_coupon_redeem_details cr WHERE cr.OrderNo = _ono;
  ELSEIF _action = 4 THEN
    SELECT p.PaymentDetailID, p.OrderNumber, p.Payment_Type, p.Amount, p.Date FROM tbl_payment_details p WHERE p.OrderNumber = _ono;
  ELSEIF _action = 5 THEN
    SELECT h.Entery_Date_Time, h.OrderNo, h.Process_Status, h.RejectReason, h.Descripation
      FROM tbl_order_history_details h WHERE h.OrderNo = _ono ORDER BY h.Entery_Date_Time, h.HistoryID;
  ELSEIF _action = 6 THEN
    SELECT om.OrderNo, 0 AS StoreRatingPoint, 0 AS DelivaryBoyRatingPoint, '' AS FedBackMesage
      FROM tbl_order_master om WHERE 1 = 0;
  ELSEIF _action = 7 THEN
    SELECT c.CustomerID, c.First_Name, c.Last_Name, c.Phone, c.Email
      FROM tbl_order_master om JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     WHERE om.OrderNo = _ono LIMIT 1;
  ELSEIF _action = 8 THEN
    SELECT d.* FROM dasher_driver_details d WHERE d.orderno = _ono;
  ELSEIF _action = 9 THEN
    SELECT oo.* FROM tbl_order_offers_details oo WHERE oo.OrderNo = _ono;
  END IF;
END $$
DELIMITER ;
