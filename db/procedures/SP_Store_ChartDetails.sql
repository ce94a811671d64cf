DROP PROCEDURE IF EXISTS SP_Store_ChartDetails;
DELIMITER $$
CREATE PROCEDURE SP_Store_ChartDetails(
  IN _action int,
  IN _storeID bigint,
  IN _proccessstatus varchar(50),
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- 1: quantities sold per day and category (orders in the given status, between the dates)
  IF _action = 1 THEN
    SELECT om.Order_Date, od.CategoryID, cm.Category_Name, om.StoreID, od.Qty
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      INNER JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
     WHERE om.StoreID = _storeID AND om.ProcessStatus = _proccessstatus
       AND om.Order_Date BETWEEN CAST(_fromdate AS DATE) AND CAST(_todate AS DATE)
     ORDER BY om.Order_Date;
  -- 2: total quantity sold per category (for the share chart)
  ELSEIF _action = 2 THEN
    SELECT cm.Category_Name, SUM(od.Qty) AS totalqty
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      INNER JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
     WHERE om.StoreID = _storeID AND om.ProcessStatus = _proccessstatus
       AND om.Order_Date BETWEEN CAST(_fromdate AS DATE) AND CAST(_todate AS DATE)
     GROUP BY cm.CategoryID, cm.Category_Name;
  -- 3: the store's unread new-order notifications
  ELSEIF _action = 3 THEN
    SELECT n.NotificationID, n.OrderNo
      FROM tbl_order_notification_details n
     WHERE n.StoreID = _storeID AND n.Notification_Action = 1 AND n.IsRead = 0;
  -- 4: the orders of those notifications, newest first
  ELSEIF _action = 4 THEN
    SELECT n.OrderNo AS Orderno, om.ProcessStatus AS OrderStatus, n.EntryDate AS createdate, om.Order_Detail_Type
      FROM tbl_order_notification_details n
      INNER JOIN tbl_order_master om ON om.OrderNo = n.OrderNo
     WHERE n.StoreID = _storeID AND n.Notification_Action = 1 AND n.IsRead = 0
     ORDER BY n.EntryDate DESC;
  END IF;
END $$
DELIMITER ;
