DROP PROCEDURE IF EXISTS SP_App_DeliveryBoy_Volet_Detail;
DELIMITER $$
CREATE PROCEDURE SP_App_DeliveryBoy_Volet_Detail(
  IN _action int, IN _storeID varchar(50), IN _delboyid varchar(50), IN _isPaid int, IN _ofsetValue int
)
BEGIN
  -- the delivery boy's wallet: 1 unpaid entries, 3 paid entries (10 a page), 2 total paid to him
  DECLARE _store bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _dboy bigint DEFAULT CAST(IFNULL(NULLIF(_delboyid, ''), '0') AS UNSIGNED);
  IF _action = 2 THEN
    SELECT IFNULL(SUM(v.Total_Amount), 0) AS totalamount FROM tbl_delivaryboy_volet_detail v
     WHERE v.StoreID = _store AND v.DeliveryBoyID = _dboy AND v.IsComplete = 1 AND v.IsPaid = _isPaid;
  ELSE
    SELECT v.OrderNo, v.Del_Charge_Amount, v.Tip_Amount, v.Total_Amount, v.EntryDate, v.IsPaid, v.PaidDate, om.CustomerID
      FROM tbl_delivaryboy_volet_detail v
      LEFT JOIN tbl_order_master om ON om.OrderNo = v.OrderNo
     WHERE v.StoreID = _store AND v.DeliveryBoyID = _dboy AND v.IsComplete = 1 AND v.IsPaid = _isPaid
     ORDER BY v.EntryDate DESC, v.VoletID DESC
     LIMIT 10 OFFSET _ofsetValue;
  END IF;
END $$
DELIMITER ;
