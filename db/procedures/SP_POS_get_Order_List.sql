DROP PROCEDURE IF EXISTS SP_POS_get_Order_List;
DELIMITER $$
CREATE PROCEDURE SP_POS_get_Order_List(
  IN _storeID varchar(50)
)
BEGIN
  -- the store's placed orders whose receipt the POS has not printed yet, oldest first
  SELECT om.OrderID, om.OrderNo, om.Order_Date, om.CustomerID, om.StoreID, om.ProcessStatus, om.Dash_Order_Status, om.DhasherBoy_Status,
         om.Total_Unit_Price, om.Total_Tax_Amount, om.Total_Deposit_Amount, om.Total_Delivery_Charge, om.Total_Discount_Amount,
         om.Total_Payment_Amount, om.Total_Coupon_Discount, om.Total_Discount, om.Shipping_First_name, om.Shipping_Last_name,
         om.Shipping_Address1, om.Shipping_Address2, om.Shipping_City, om.Shipping_State, om.Shipping_Zip, om.email_address,
         om.phone_number, om.TotalAmount, om.Latitude, om.Longitude, om.ShippingAddID, om.DelivaryboyID, om.OrderDeliveredDateTime,
         om.Order_Delivary_Type, CAST(om.IsPayment_Completed AS SIGNED) AS IsPayment_Completed, om.Order_Tip_Amount, om.Payment_Type,
         om.Total_Miles, om.Self_Pickup_Charge, om.Self_Pickup_Time
    FROM tbl_order_master om
   WHERE om.StoreID = CAST(IFNULL(NULLIF(_storeID, ''), '0') AS SIGNED)
     AND om.Is_Receipt_Printed_In_Pos = 0
     AND IFNULL(om.ProcessStatus, '') NOT IN ('In Queue', 'Cancelled', 'Rejected')
   ORDER BY om.OrderID;
END $$
DELIMITER ;
