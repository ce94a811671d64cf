DROP PROCEDURE IF EXISTS Sp_App_DeliveryBoy_Reject_Roder_Entry;
DELIMITER $$
CREATE PROCEDURE Sp_App_DeliveryBoy_Reject_Roder_Entry(IN _storeID varchar(50), IN _delboyid varchar(50), IN _orderno varchar(50))
BEGIN
  -- the delivery boy turned the order down: his wallet entry for it goes
  DELETE FROM tbl_delivaryboy_volet_detail
   WHERE OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     AND DeliveryBoyID = CAST(IFNULL(NULLIF(_delboyid, ''), '0') AS UNSIGNED)
     AND IsComplete = 0;
END $$
DELIMITER ;
