DROP PROCEDURE IF EXISTS SP_App_SaveDeliveryChargeTipAmountDetails;
DELIMITER $$
CREATE PROCEDURE SP_App_SaveDeliveryChargeTipAmountDetails(
  IN _action int, IN _dlboyID varchar(50), IN _storeID varchar(50), IN _orderNo varchar(50),
  IN _del_Charge_Amount decimal(10,2), IN _tip_Amount decimal(10,2), IN _total_Amount decimal(10,2),
  IN _isPaid int, IN _entrydate datetime
)
BEGIN
  -- 1: what the delivery boy earns from an order assigned to him (one open entry per order)
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_orderNo, ''), '0') AS UNSIGNED);
  IF _action = 1 THEN
    DELETE FROM tbl_delivaryboy_volet_detail WHERE OrderNo = _ono AND IsComplete = 0;
    INSERT INTO tbl_delivaryboy_volet_detail (DeliveryBoyID, StoreID, OrderNo, Del_Charge_Amount, Tip_Amount, Total_Amount, EntryDate, IsComplete, IsPaid)
    VALUES (CAST(IFNULL(NULLIF(_dlboyID, ''), '0') AS UNSIGNED), CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED), _ono,
            IFNULL(_del_Charge_Amount, 0), IFNULL(_tip_Amount, 0), IFNULL(_total_Amount, 0), IFNULL(_entrydate, NOW()), 0, IFNULL(_isPaid, 0));
  END IF;
END $$
DELIMITER ;
