DROP PROCEDURE IF EXISTS SP_App_CustomerCancelledOrder;
DELIMITER $$
CREATE PROCEDURE SP_App_CustomerCancelledOrder(
  IN _action varchar(10),
  IN processstatus varchar(50),
  IN orderno varchar(50),
  IN storeid varchar(50),
  IN itemqty varchar(20),
  IN upccode varchar(100),
  IN delboyid varchar(50)
)
BEGIN
  -- 1: set the order's status (customer cancelled the order)
  IF _action = '1' THEN
    UPDATE tbl_order_master om
       SET om.ProcessStatus = processstatus
     WHERE om.OrderNo = CAST(orderno AS UNSIGNED);

  -- 2: an item of a cancelled / rejected order goes back into the store's stock
  ELSEIF _action = '2' THEN
    UPDATE tbl_product_store_master psm
       SET psm.Item_Qty = IFNULL(psm.Item_Qty, 0) + CAST(IFNULL(NULLIF(itemqty, ''), '0') AS SIGNED)
     WHERE psm.StoreID = CAST(storeid AS UNSIGNED) AND psm.Upc_Code = upccode;

  -- 4: an item of a paid order is taken out of the store's stock
  ELSEIF _action = '4' THEN
    UPDATE tbl_product_store_master psm
       SET psm.Item_Qty = IFNULL(psm.Item_Qty, 0) - CAST(IFNULL(NULLIF(itemqty, ''), '0') AS SIGNED)
     WHERE psm.StoreID = CAST(storeid AS UNSIGNED) AND psm.Upc_Code = upccode;
  END IF;
END $$
DELIMITER ;
