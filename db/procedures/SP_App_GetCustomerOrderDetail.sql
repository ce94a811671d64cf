DROP PROCEDURE IF EXISTS SP_App_GetCustomerOrderDetail;
DELIMITER $$
CREATE PROCEDURE SP_App_GetCustomerOrderDetail(
  IN _action int,
  IN _orderno varchar(50),
  IN _storeID varchar(50),
  IN _CustID varchar(50)
)
BEGIN
  -- 1: orders of a customer (placed ones, newest first), optionally of one store / one order
  IF _action = 1 THEN
    SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Dash_Order_Status, om.DhasherBoy_Status,
           om.Total_Unit_Price, om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
           om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name,
           om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State, om.Shipping_Zip, om.email_address,
           om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID, om.DelivaryboyID, om.OrderDeliveredDateTime,
           om.Order_Delivary_Type, CAST(om.IsPayment_Completed AS SIGNED) AS IsPayment_Completed, om.Order_Tip_Amount, om.Payment_Type, om.Total_Miles, om.Self_Pickup_Charge,
           om.Self_Pickup_Time, om.Delivery_Date, om.Estimated_Delivery_Date, om.Order_Detail_Type, om.Order_Source_Type,
           om.Delivery_Through_Type, om.Delivery_Through_Type_ID, om.DoorDash_Orderid, om.Dropoff_Instructions, om.Pickup_Instructions,
           om.OfferAmountTotal, om.Total_GiftCard_Reddem_value, CAST(om.Is_Gift_Card_Redeemed AS SIGNED) AS Is_Gift_Card_Redeemed,
           CAST(om.Is_All_Payment_Done AS SIGNED) AS Is_All_Payment_Done, CAST(om.Is_Receipt_Printed_In_Pos AS SIGNED) AS Is_Receipt_Printed_In_Pos,
           om.TransactionNumber
      FROM tbl_order_master om
     WHERE om.CustomerID = CAST(IFNULL(NULLIF(_CustID, ''), '0') AS UNSIGNED)
       AND (IFNULL(_storeID, '') IN ('', '0') OR om.StoreID = CAST(_storeID AS UNSIGNED))
       AND (IFNULL(_orderno, '') IN ('', '0') OR om.OrderNo = CAST(_orderno AS UNSIGNED))
       AND IFNULL(om.ProcessStatus, '') <> 'In Queue'
     ORDER BY om.OrderID DESC;

  -- 11: one order by its number
  ELSEIF _action = 11 THEN
    SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Dash_Order_Status, om.DhasherBoy_Status,
           om.Total_Unit_Price, om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
           om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name,
           om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State, om.Shipping_Zip, om.email_address,
           om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID, om.DelivaryboyID, om.OrderDeliveredDateTime,
           om.Order_Delivary_Type, CAST(om.IsPayment_Completed AS SIGNED) AS IsPayment_Completed, om.Order_Tip_Amount, om.Payment_Type, om.Total_Miles, om.Self_Pickup_Charge,
           om.Self_Pickup_Time, om.Delivery_Date, om.Estimated_Delivery_Date, om.Order_Detail_Type, om.Order_Source_Type,
           om.Delivery_Through_Type, om.Delivery_Through_Type_ID, om.DoorDash_Orderid, om.Dropoff_Instructions, om.Pickup_Instructions,
           om.OfferAmountTotal, om.Total_GiftCard_Reddem_value, CAST(om.Is_Gift_Card_Redeemed AS SIGNED) AS Is_Gift_Card_Redeemed,
           CAST(om.Is_All_Payment_Done AS SIGNED) AS Is_All_Payment_Done, CAST(om.Is_Receipt_Printed_In_Pos AS SIGNED) AS Is_Receipt_Printed_In_Pos,
           om.TransactionNumber
      FROM tbl_order_master om
     WHERE om.OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     LIMIT 1;

  -- 2: items of an order
  ELSEIF _action = 2 THEN
    SELECT od.CategoryID, od.BrandID, od.ProductId AS ProductID, od.UpcCode AS Upc_Code, od.Tax_Amount, od.Discount, od.Deposit_Amount,
           od.UnitPrice, od.Qty, IFNULL(NULLIF(od.Product_Name, ''), pm.Product_Name) AS Product_Name, CAST(od.IsVirtual AS SIGNED) AS IsVirtual, od.ItemTotalAmount,
           pm.Size AS size
      FROM tbl_order_detail od
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
     WHERE od.OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY od.OrderDetailID;

  -- 12: items of an order with the store item id, size and image
  ELSEIF _action = 12 THEN
    SELECT od.CategoryID, od.BrandID, od.ProductId AS ProductID, od.ProductStoreID AS _orderProductStoreID, od.UpcCode, od.Tax_Amount,
           od.Discount, od.Deposit_Amount, od.UnitPrice, od.Qty, CAST(od.IsVirtual AS SIGNED) AS IsVirtual,
           IFNULL(NULLIF(od.Product_Name, ''), pm.Product_Name) AS Product_Name, od.ItemTotalAmount, pm.Size AS _itemsize,
           IFNULL(NULLIF(od.ImagePath, ''), pm.ImagePath) AS ImagePath
      FROM tbl_order_detail od
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
     WHERE od.OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY od.OrderDetailID;

  -- 3: coupon redeemed on an order
  ELSEIF _action = 3 THEN
    SELECT cr.StoreID, cr.OrderNo, cr.CouponNumber, cr.CustomerID, cr.CouponID, cr.CouponValue, cr.CouponRedeemValue,
           cr.RedeemDate, cr.ValueFlag
      FROM tbl_coupon_redeem_details cr
     WHERE cr.OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED);

  -- 4: payments of an order
  ELSEIF _action = 4 THEN
    SELECT pd.PaymentDetailID, pd.OrderNumber, pd.Payment_Type, pd.Amount, pd.Date
      FROM tbl_payment_details pd
     WHERE pd.OrderNumber = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY pd.PaymentDetailID;

  -- 5: the store of an order
  ELSEIF _action = 5 THEN
    SELECT sm.StoreID, sm.StoreName, sm.Address1, sm.Address2, sm.City, sm.MobileNumber,
           IFNULL(NULLIF(st.ShortName, ''), st.Name) AS ShortName, sm.ZipCode, sm.Latitude, sm.Longititude
      FROM tbl_storemaster sm
      LEFT JOIN tbl_state_master st ON st.ID = sm.stateid
     WHERE sm.StoreID = CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);

  -- 9: the DoorDash delivery created for an order
  ELSEIF _action = 9 THEN
    SELECT dd.DetailID, dd.AllaRelOrderNo, dd.Doordash_OrderNO, dd.Driver_Reference_Tag, CAST(dd.Contains_Alcohol AS SIGNED) AS Contains_Alcohol, dd.Updated_At,
           dd.Estimated_Pickup_Time, CAST(dd.Allow_Unattended_Delivery AS SIGNED) AS Allow_Unattended_Delivery, dd.Tip, dd.Quoted_Delivery_Time, dd.Delivery_Tracking_Url, dd.Quantity
      FROM tbl_doordash_create_delivery_details dd
     WHERE dd.AllaRelOrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY dd.DetailID DESC
     LIMIT 1;

  -- 10: the DoorDash dasher of an order
  ELSEIF _action = 10 THEN
    SELECT dr.id, dr.first_name, dr.dasher_phone_number_for_customer, dr.profile_image_url, dr.last_name, dr.lat, dr.lng,
           dr.vehicle_color, dr.vehicle_license_plate_number, dr.vehicle_model
      FROM dasher_driver_details dr
     WHERE dr.orderno = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY dr.DasherDetailID DESC
     LIMIT 1;
  END IF;
END $$
DELIMITER ;
