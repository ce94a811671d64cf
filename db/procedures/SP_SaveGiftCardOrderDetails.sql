DROP PROCEDURE IF EXISTS SP_SaveGiftCardOrderDetails;
DELIMITER $$
CREATE PROCEDURE SP_SaveGiftCardOrderDetails(
  IN _action int,
  IN _storeid varchar(200),
  IN _orderdate varchar(200),
  IN _custID varchar(200),
  IN _totalUnitPRice varchar(200),
  IN _total_Deposit_Amount varchar(200),
  IN _Total_Discount_Amount varchar(200),
  IN _Total_Delivery_Charge varchar(200),
  IN _Total_Tax_Amount varchar(200),
  IN _TotalAmount varchar(200),
  IN _Total_Payment_Amount varchar(200),
  IN _phone_number varchar(200),
  IN _email varchar(200),
  IN _Shipping_First_name varchar(200),
  IN _Shipping_Last_name varchar(200),
  IN _Shipping_Address1 varchar(200),
  IN Address2 varchar(200),
  IN _Shipping_City varchar(200),
  IN _Shipping_State varchar(200),
  IN _Shipping_Zip varchar(200),
  IN ShippingAddID varchar(200),
  IN _Latitude varchar(200),
  IN _Longitude varchar(200),
  IN _orderNo varchar(200),
  IN _ProcessStatus varchar(200),
  IN _Order_Delivary_Type varchar(200),
  IN totCpnAmt varchar(200),
  IN totDiscount varchar(200),
  IN _totDiscount varchar(200),
  IN _totMiles varchar(200),
  IN _Self_Picup_Charge varchar(200),
  IN _Self_Pickup_Time varchar(200),
  IN Order_Detail_Type varchar(200),
  IN _deliveryDate varchar(200),
  IN _order_source_type varchar(200),
  IN _delivery_Through_Type varchar(200),
  IN _delivery_Through_Type_id varchar(200),
  IN _tp_pickuptime varchar(200),
  IN _tp_del_time varchar(200),
  IN _OfferAmountTotal varchar(200),
  IN _TransactionNo varchar(200))
BEGIN
  -- 2: the order of a gift card ("In Queue" until its card payment)
  IF _action = 2 THEN
    INSERT INTO tbl_order_master (OrderNo, Order_Date, CustomerID, StoreID, ProcessStatus, OrderStatus, IsPayment_Completed,
      Total_Unit_Price, Total_Tax_Amount, Total_Deposit_Amount, Total_Delivery_Charge, Total_Discount_Amount, Total_Payment_Amount,
      Total_Coupon_Discount, Total_Discount, TotalAmount, Self_Pickup_Charge, OfferAmountTotal, Total_Miles,
      Shipping_First_name, Shipping_Last_name, Shipping_Address1, Shipping_Address2, Shipping_City, Shipping_State, Shipping_Zip,
      email_address, phone_number, Latitude, Longitude, ShippingAddID, DelivaryboyID, Order_Delivary_Type, Self_Pickup_Time, Delivery_Date,
      Order_Detail_Type, Order_Source_Type, Delivery_Through_Type, Delivery_Through_Type_ID, TP_Pickup_Time, TP_Delivery_Time, TransactionNumber)
    VALUES (CAST(_orderNo AS UNSIGNED), NOW(), IFNULL(NULLIF(_custID, ''), 0), _storeid, _ProcessStatus, 0, 0,
      IFNULL(NULLIF(_totalUnitPRice, ''), 0), IFNULL(NULLIF(_Total_Tax_Amount, ''), 0), IFNULL(NULLIF(_total_Deposit_Amount, ''), 0),
      IFNULL(NULLIF(_Total_Delivery_Charge, ''), 0), IFNULL(NULLIF(_Total_Discount_Amount, ''), 0), IFNULL(NULLIF(_Total_Payment_Amount, ''), 0),
      IFNULL(NULLIF(totCpnAmt, ''), 0), IFNULL(NULLIF(_totDiscount, ''), 0), IFNULL(NULLIF(_TotalAmount, ''), 0), IFNULL(NULLIF(_Self_Picup_Charge, ''), 0),
      IFNULL(NULLIF(_OfferAmountTotal, ''), 0), IFNULL(NULLIF(_totMiles, ''), 0),
      _Shipping_First_name, _Shipping_Last_name, _Shipping_Address1, Address2, _Shipping_City, _Shipping_State, _Shipping_Zip,
      _email, _phone_number, _Latitude, _Longitude, IFNULL(NULLIF(ShippingAddID, ''), 0), 0, _Order_Delivary_Type, _Self_Pickup_Time, _deliveryDate,
      Order_Detail_Type, _order_source_type, _delivery_Through_Type, IFNULL(NULLIF(_delivery_Through_Type_id, ''), 0), _tp_pickuptime, _tp_del_time, _TransactionNo);
  END IF;
END $$
DELIMITER ;
