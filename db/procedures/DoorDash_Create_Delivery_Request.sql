DROP PROCEDURE IF EXISTS DoorDash_Create_Delivery_Request;
DELIMITER $$
CREATE PROCEDURE DoorDash_Create_Delivery_Request(
  IN _action int,
  IN _storeID decimal(18,0),
  IN _orderno varchar(50),
  IN _customerID decimal(18,0)
)
BEGIN
  -- 1: the order with its drop-off (shipping) details and the store it is picked up from
  IF _action = 1 THEN
    SELECT o.OrderNo, o.StoreID, o.CustomerID, o.ProcessStatus, o.Order_Delivary_Type, o.Delivery_Through_Type,
           o.DoorDash_Orderid, o.Total_Payment_Amount, o.Order_Tip_Amount, o.Pickup_Instructions, o.Dropoff_Instructions,
           o.Shipping_First_name, o.Shipping_Last_name, o.Shipping_Address1, o.Shipping_Address2, o.Shipping_City,
           o.Shipping_State, o.Shipping_Zip, o.phone_number, o.email_address,
           s.StoreName, s.Address1, s.Address2, s.City, IFNULL(NULLIF(st.ShortName, ''), st.Name) AS StoreState,
           s.ZipCode, s.MobileNumber, s.Latitude AS StoreLatitude, s.Longititude AS StoreLongititude
      FROM tbl_order_master o
      LEFT JOIN tbl_storemaster s ON s.StoreID = o.StoreID
      LEFT JOIN tbl_state_master st ON st.ID = s.stateid
     WHERE o.OrderNo = _orderno
     LIMIT 1;
  -- 2: the order's items
  ELSEIF _action = 2 THEN
    SELECT d.OrderNo, d.ProductId, d.UpcCode, d.Qty, d.UnitPrice, IFNULL(NULLIF(p.Product_Name, ''), d.Product_Name) AS Product_Name, p.Size
      FROM tbl_order_detail d
      LEFT JOIN tbl_product_master p ON p.ProductID = d.ProductId
     WHERE d.OrderNo = _orderno;
  END IF;
END $$
DELIMITER ;
