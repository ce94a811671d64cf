DROP PROCEDURE IF EXISTS SP_BulkPriceUpdateSetting_Insert;
DELIMITER $$
CREATE PROCEDURE SP_BulkPriceUpdateSetting_Insert(IN storeid bigint, IN posid varchar(50), IN type varchar(10), IN pricevalue varchar(20),
  IN endwithvalue varchar(10), IN _PercentageType varchar(20), IN _OprationType varchar(20))
BEGIN
  INSERT INTO tbl_bulk_price_update_setting (StoreID, POSID, `Type`, PriceValue, Endwithvalue, PercentageType, OprationType, IsActive)
  VALUES (storeid, posid, type, pricevalue, endwithvalue, _PercentageType, _OprationType, 1);
END $$
DELIMITER ;
