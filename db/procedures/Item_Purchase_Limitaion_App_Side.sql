DROP PROCEDURE IF EXISTS Item_Purchase_Limitaion_App_Side;
DELIMITER $$
CREATE PROCEDURE Item_Purchase_Limitaion_App_Side(IN _action int, IN _storeID varchar(20), IN _customerID varchar(20), IN _upc_code varchar(100))
BEGIN
  -- how many of the item the customer has bought at the store: 1 today, 2 ever
  SELECT IFNULL(SUM(od.Qty), 0) AS totalQty
    FROM tbl_order_detail od JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
   WHERE om.StoreID = _storeID AND om.CustomerID = _customerID AND od.UpcCode = _upc_code
     AND om.ProcessStatus NOT IN ('In Queue', 'Not Accept', 'Cancelled')
     AND (_action = 2 OR DATE(om.Order_Date) = CURDATE());
END $$
DELIMITER ;
