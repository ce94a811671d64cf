DROP PROCEDURE IF EXISTS SP_App_CountOrderNo;
DELIMITER $$
CREATE PROCEDURE SP_App_CountOrderNo(
  IN _Action int,
  IN _storeid varchar(50),
  IN _orderdate varchar(20),
  IN _orderNo varchar(50)
)
BEGIN
  DECLARE v_orderno bigint unsigned DEFAULT 0;

  -- 3: the store an order is placed with (only active stores)
  IF _Action = 3 THEN
    SELECT sm.StoreID, sm.POSID, sm.StoreName, sm.Address1, sm.Address2, sm.City, sm.Latitude, sm.Longititude,
           IFNULL(sm.BlkCustList, '') AS BlkCustList
      FROM tbl_storemaster sm
     WHERE sm.StoreID = _storeid AND sm.Status = 1
     LIMIT 1;

  -- 1: orders of the store on a day (for the running number of the order no)
  ELSEIF _Action = 1 THEN
    SELECT COUNT(*) AS cntOrder
      FROM tbl_order_master om
     WHERE om.StoreID = _storeid AND DATE(om.Order_Date) = DATE(_orderdate);

  -- 4: the proposed order no, or the next free one if it is taken
  ELSEIF _Action = 4 THEN
    SET v_orderno = CAST(_orderNo AS UNSIGNED);
    WHILE EXISTS (SELECT 1 FROM tbl_order_master om WHERE om.OrderNo = v_orderno) DO
      SET v_orderno = v_orderno + 1;
    END WHILE;
    SELECT v_orderno AS OrderNo;
  END IF;
END $$
DELIMITER ;
