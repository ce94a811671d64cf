DROP PROCEDURE IF EXISTS SP_App_GetDelivaryBoyDashBoard;
DELIMITER $$
CREATE PROCEDURE SP_App_GetDelivaryBoyDashBoard(
  IN _action int, IN _orderno varchar(50), IN _storeID varchar(50), IN _dboyID varchar(50), IN _ofsetValue int
)
BEGIN
  -- 1 the delivery boy's open orders (assigned, accepted, picked up), 6 one of his orders,
  -- 2 items of an order (+ his rating), 3 coupons of an order, 4 payments of an order, 5 the store,
  -- 7 his delivered orders, 8 orders he rejected (5 a page, + the count)
  DECLARE _dboy bigint DEFAULT CAST(IFNULL(NULLIF(_dboyID, ''), '0') AS UNSIGNED);
  DECLARE _store bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED);
  IF _action IN (1, 6, 7, 8) THEN
    DROP TEMPORARY TABLE IF EXISTS tmp_dboy_orders;
    CREATE TEMPORARY TABLE tmp_dboy_orders AS
      SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Total_Unit_Price,
             om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
             om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name,
             om.Shipping_Last_name, om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State,
             om.Shipping_Zip, om.email_address, om.phone_number, om.TotalAmount, om.Latitude, om.Longitude,
             om.ShippingAddID, om.DelivaryboyID, om.OrderDeliveredDateTime, om.Self_Pickup_Time, om.Order_Delivary_Type,
             om.IsPayment_Completed + 0 AS IsPayment_Completed, om.Payment_Type, om.Order_Tip_Amount, om.Total_Miles,
             om.Total_GiftCard_Reddem_value, om.Dropoff_Instructions, om.Pickup_Instructions, om.OfferAmountTotal,
             om.Order_Detail_Type
        FROM tbl_order_master om
       WHERE om.StoreID = _store
         AND ((_action = 1 AND om.DelivaryboyID = _dboy AND om.ProcessStatus IN ('Assigned', 'Accepted', 'Dispatched'))
           OR (_action = 6 AND om.DelivaryboyID = _dboy AND om.OrderNo = _ono)
           OR (_action = 7 AND om.DelivaryboyID = _dboy AND om.ProcessStatus = 'Delivered')
           OR (_action = 8 AND om.OrderNo IN (SELECT h.OrderNo FROM tbl_order_history_details h
                                              WHERE h.DeliveryBoyID = _dboy AND h.Process_Status = 'Rejected')));
    IF _action IN (7, 8) THEN
      SELECT * FROM tmp_dboy_orders ORDER BY Order_Date DESC, OrderID DESC LIMIT 5 OFFSET _ofsetValue;
      SELECT COUNT(*) AS _totalRec FROM tmp_dboy_orders;
    ELSE
      SELECT * FROM tmp_dboy_orders ORDER BY Order_Date DESC, OrderID DESC;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmp_dboy_orders;
  ELSEIF _action = 2 THEN
    SELECT od.CategoryID, od.BrandID, od.ProductId AS ProductID, od.UpcCode AS Upc_Code, od.Tax_Amount, od.Discount,
           od.Deposit_Amount, od.UnitPrice, od.Qty, od.Product_Name
      FROM tbl_order_detail od WHERE od.OrderNo = _ono;
    SELECT IFNULL(d.Total_Rating, 0) AS DelivaryBoyRatingPoint FROM tbl_deliveryboy_detail d WHERE d.DeliveryBoyID = _dboy;
  ELSEIF _action = 3 THEN
    SELECT c.StoreID, c.OrderNo, c.CustomerID, c.CouponID, c.CouponValue, c.CouponRedeemValue, c.RedeemDate, c.ValueFlag
      FROM tbl_coupon_redeem_details c WHERE c.OrderNo = _ono;
  ELSEIF _action = 4 THEN
    SELECT p.PaymentDetailID, p.OrderNumber, p.Payment_Type, p.Amount, p.Date
      FROM tbl_payment_details p WHERE p.OrderNumber = _ono;
  ELSEIF _action = 5 THEN
    SELECT s.StoreID, s.StoreName, s.Address1, s.Address2, s.City, s.MobileNumber, st.ShortName, s.ZipCode,
           s.Latitude, s.Longititude
      FROM tbl_storemaster s LEFT JOIN tbl_state_master st ON st.ID = s.stateid WHERE s.StoreID = _store;
  END IF;
END $$
DELIMITER ;
