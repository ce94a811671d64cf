DROP PROCEDURE IF EXISTS SP_Store_Add_PickUpInstructions;
DELIMITER $$
CREATE PROCEDURE SP_Store_Add_PickUpInstructions(IN _storeID varchar(50), IN _OrderNo varchar(50), IN pickupinstruction varchar(1000))
BEGIN
  -- the store's pickup note for the driver, kept with the order on confirm
  UPDATE tbl_order_master om SET om.Pickup_Instructions = pickupinstruction
   WHERE om.OrderNo = CAST(IFNULL(NULLIF(_OrderNo, ''), '0') AS UNSIGNED)
     AND om.StoreID = CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
