DROP PROCEDURE IF EXISTS SP_Store_Change_OrderStatus;
DELIMITER $$
CREATE PROCEDURE SP_Store_Change_OrderStatus(
  IN _action int,
  IN _storeID varchar(50),
  IN _proccessstatus varchar(50),
  IN _OrderNo varchar(50),
  IN _currentdate varchar(50)
)
BEGIN
  DECLARE _sid bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_OrderNo, ''), '0') AS UNSIGNED);

  -- 1: the store takes a paid (Pending) order into the given status ("In Process" on confirm);
  --    status 1 when the order now has it, with the customer's push token
  IF _action = 1 THEN
    UPDATE tbl_order_master SET ProcessStatus = _proccessstatus
     WHERE OrderNo = _ono AND StoreID = _sid AND ProcessStatus = 'Pending';
    SELECT IF(om.ProcessStatus = _proccessstatus, 1, 0) AS status, c.Device_Token, c.DeviceType, om.Order_Delivary_Type
      FROM (SELECT 1 AS one) x
      LEFT JOIN tbl_order_master om ON om.OrderNo = _ono AND om.StoreID = _sid
      LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     LIMIT 1;

  -- 2: the store completes an order it has taken (delivered / picked up); the customer of the order when it changed
  ELSEIF _action = 2 THEN
    UPDATE tbl_order_master
       SET ProcessStatus = _proccessstatus, OrderStatus = 3, IsPayment_Completed = 1,
           OrderDeliveredDateTime = IFNULL(STR_TO_DATE(NULLIF(_currentdate, ''), '%Y-%m-%d %H:%i:%s'), NOW())
     WHERE OrderNo = _ono AND StoreID = _sid AND ProcessStatus IN ('In Process', 'Assigned', 'Accepted', 'Dispatched');
    IF ROW_COUNT() > 0 THEN
      SELECT CustomerID FROM tbl_order_master WHERE OrderNo = _ono AND StoreID = _sid;
    ELSE
      SELECT CustomerID FROM tbl_order_master WHERE 1 = 0;
    END IF;

  -- 3: the store's open orders (neither in the given final status nor rejected), newest first
  ELSEIF _action = 3 THEN
    SELECT om.OrderNo AS Orderno, om.ProcessStatus AS OrderStatus, om.Order_Delivary_Type AS DeliveryMethod,
           CONCAT(IFNULL(c.First_Name, ''), ' ', IFNULL(c.Last_Name, '')) AS fname,
           om.Total_Unit_Price AS Unitprice, om.Total_Tax_Amount AS Taxamt, om.Total_GiftCard_Reddem_value,
           om.Total_Discount AS Discount, om.Total_Payment_Amount AS totalAmt, om.DelivaryboyID,
           CONCAT(IFNULL(db.FirstName, ''), ' ', IFNULL(db.LastName, '')) AS delname,
           om.Dash_Order_Status, om.DhasherBoy_Status, om.Delivery_Through_Type, om.Delivery_Through_Type_ID, om.DoorDash_Order_URL
      FROM tbl_order_master om
      LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
      LEFT JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = om.DelivaryboyID
     WHERE om.StoreID = _sid AND om.ProcessStatus NOT IN (_proccessstatus, _currentdate, 'Cancelled', 'In Queue')
     ORDER BY om.Order_Date DESC, om.OrderID DESC;

  -- 5: the store's POS inventory uploads
  ELSEIF _action = 5 THEN
    SELECT POSID, TotalNewAded, TotalUpated, TotalRecors, TotalVirtual, `DateTime`, TotalAded
      FROM tbl_inventor_upate_detail WHERE StoreID = _sid ORDER BY `DateTime` DESC;

  -- 6: the store has seen its new-order notifications
  ELSEIF _action = 6 THEN
    UPDATE tbl_order_notification_details SET IsRead = 1
     WHERE StoreID = _sid AND Notification_Action = 1 AND IsRead = 0;

  -- 7: the store's delivery boys; 11: those that can take orders (active and approved)
  ELSEIF _action = 7 OR _action = 11 THEN
    SELECT DeliveryBoyID, StoreID, FirstName, LastName, Address, City, State, Email_address, PhoneNo, IsActive, IsAproved,
           ProfileImagePath, KYCImagePath, CreateDate, PaymentTermID
      FROM tbl_deliveryboy_detail
     WHERE StoreID = _sid AND (_action = 7 OR (IsActive = 1 AND IsAproved = 1))
     ORDER BY FirstName, LastName;

  -- 9: an order the store has taken is assigned to a delivery boy (_storeID carries the delivery boy);
  --    status 1 when assigned, with his payment term, then his push token
  ELSEIF _action = 9 THEN
    UPDATE tbl_order_master SET ProcessStatus = _proccessstatus, DelivaryboyID = _sid
     WHERE OrderNo = _ono AND ProcessStatus IN ('In Process', 'Assigned')
       AND StoreID = (SELECT db.StoreID FROM tbl_deliveryboy_detail db WHERE db.DeliveryBoyID = _sid);
    SELECT IF(ROW_COUNT() > 0, 1, 0) AS status,
           (SELECT pt.PaymentTermText FROM tbl_deliveryboy_detail db
              LEFT JOIN tbl_payment_term_master pt ON pt.PaymentTermID = db.PaymentTermID
             WHERE db.DeliveryBoyID = _sid) AS PaymentTermText;
    SELECT TokenID, DeviceType FROM tbl_deliveryboy_detail WHERE DeliveryBoyID = _sid;

  -- 10: delivery charge, tip and customer of an order
  ELSEIF _action = 10 THEN
    SELECT Total_Delivery_Charge, Order_Tip_Amount, CustomerID FROM tbl_order_master WHERE OrderNo = _ono;
  END IF;
END $$
DELIMITER ;
