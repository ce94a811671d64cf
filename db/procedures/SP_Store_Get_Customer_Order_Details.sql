DROP PROCEDURE IF EXISTS SP_Store_Get_Customer_Order_Details;
DELIMITER $$
CREATE PROCEDURE SP_Store_Get_Customer_Order_Details(
  IN _action int,
  IN _orderno varchar(50),
  IN _storeID varchar(50),
  IN _CustID varchar(50)
)
BEGIN
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED);

  -- 1: the order (OrderDeliveredDateTime: when it was, else is to be, delivered)
  IF _action = 1 THEN
    SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Total_Unit_Price, om.Total_Tax_Amount,
           om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount, om.Total_Payment_Amount, om.Total_Coupon_Discount,
           om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name, om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City,
           om.Shipping_State, om.Shipping_Zip, om.email_address, om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID,
           om.DelivaryboyID, COALESCE(om.OrderDeliveredDateTime, om.Delivery_Date, om.Order_Date) AS OrderDeliveredDateTime, om.Order_Delivary_Type, CAST(om.IsPayment_Completed AS SIGNED) AS IsPayment_Completed,
           om.Order_Detail_Type, om.Payment_Type, om.Order_Tip_Amount, om.OfferAmountTotal, om.Dropoff_Instructions, om.Pickup_Instructions,
           om.Total_GiftCard_Reddem_value, om.Self_Pickup_Time, om.Self_Pickup_Charge, om.DoorDash_Orderid
      FROM tbl_order_master om
     WHERE om.OrderNo = _ono;

  -- 2: its items
  ELSEIF _action = 2 THEN
    SELECT bm.BrandName, cm.Category_Name, od.CategoryID, od.BrandID, od.ProductId AS ProductID, od.UpcCode AS Upc_Code, od.Tax_Amount,
           od.Qty, od.Discount, od.Deposit_Amount, od.UnitPrice, CAST(od.IsVirtual AS SIGNED) AS IsVirtual,
           IFNULL(NULLIF(od.Product_Name, ''), pm.Product_Name) AS Product_Name, od.ItemTotalAmount, pm.Size
      FROM tbl_order_detail od
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
      LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
     WHERE od.OrderNo = _ono
     ORDER BY od.OrderDetailID;

  -- 3: coupon redeemed on it
  ELSEIF _action = 3 THEN
    SELECT StoreID, OrderNo, CustomerID, CouponID, CouponValue, CouponRedeemValue, RedeemDate, ValueFlag
      FROM tbl_coupon_redeem_details WHERE OrderNo = _ono;

  -- 4: its payments
  ELSEIF _action = 4 THEN
    SELECT PaymentDetailID, OrderNumber, Payment_Type, Amount, Date FROM tbl_payment_details WHERE OrderNumber = _ono ORDER BY PaymentDetailID;

  -- 5: its status log
  ELSEIF _action = 5 THEN
    SELECT Entery_Date_Time, OrderNo, Process_Status, RejectReason, Descripation
      FROM tbl_order_history_details WHERE OrderNo = _ono ORDER BY Entery_Date_Time, HistoryID;

  -- 6: the customer's rating of it
  ELSEIF _action = 6 THEN
    SELECT OrderNo, StoreRatingPoint, DelivaryBoyRatingPoint, FedBackMessage AS FedBackMesage
      FROM tbl_rating_details WHERE OrderNo = _orderno ORDER BY RatingID DESC LIMIT 1;

  -- 7: its customer
  ELSEIF _action = 7 THEN
    SELECT CustomerID, First_Name, Last_Name, Phone, Email
      FROM tbl_customer_master WHERE CustomerID = CAST(IFNULL(NULLIF(_CustID, ''), '0') AS UNSIGNED);

  -- 8: offers applied to it
  ELSEIF _action = 8 THEN
    SELECT CustomerID, Exp_Date_From, Exp_Date_To, Offer_No, Offer_Title, OfferID, Min_Order_Amount, Discount_Flat, Total_Offer_Amount,
           TempleteID, TempleteName, orderno AS OrderNo, OrderOfferID, StoreID, Discount_Percentage
      FROM tbl_order_offers_details WHERE orderno = _ono;
  END IF;
END $$
DELIMITER ;
