DROP PROCEDURE IF EXISTS SP_BulkPriceUpdateSetting_GetDetails;
DELIMITER $$
CREATE PROCEDURE SP_BulkPriceUpdateSetting_GetDetails(IN StoreID bigint, IN _Type int)
BEGIN
  -- 1 the store's active bulk-price rule, 2 retire it (a new one is inserted after)
  IF _Type = 1 THEN
    SELECT bp.StoreID, bp.POSID, bp.PriceValue, bp.`Type`, bp.Endwithvalue, bp.ID, bp.PercentageType, bp.OprationType
      FROM tbl_bulk_price_update_setting bp WHERE bp.StoreID = StoreID AND bp.IsActive = 1 ORDER BY bp.ID DESC LIMIT 1;
  ELSEIF _Type = 2 THEN
    UPDATE tbl_bulk_price_update_setting bp SET bp.IsActive = 0 WHERE bp.StoreID = StoreID;
  END IF;
END $$
DELIMITER ;
