DROP PROCEDURE IF EXISTS SP_Store_UpdateStore;
DELIMITER $$
CREATE PROCEDURE SP_Store_UpdateStore(
  IN _action INT,
  IN _storeID BIGINT,
  IN _StoreName VARCHAR(200),
  IN _Address1 VARCHAR(500),
  IN _Address2 VARCHAR(500),
  IN _ZipCode VARCHAR(20),
  IN _City VARCHAR(100),
  IN _StateID VARCHAR(20),
  IN _EmailID VARCHAR(150),
  IN _Latitude VARCHAR(50),
  IN _Longititude VARCHAR(50),
  IN _MobileNumber VARCHAR(30))
BEGIN
  -- 2: update the store's profile; a NULL value keeps the stored one.
  IF _action = 2 THEN
    UPDATE tbl_storemaster
    SET StoreName = COALESCE(_StoreName, StoreName),
        Address1 = COALESCE(_Address1, Address1),
        Address2 = COALESCE(_Address2, Address2),
        ZipCode = COALESCE(_ZipCode, ZipCode),
        City = COALESCE(_City, City),
        stateid = COALESCE(NULLIF(_StateID, ''), stateid),
        EmailId = COALESCE(_EmailID, EmailId),
        Latitude = COALESCE(NULLIF(_Latitude, ''), Latitude),
        Longititude = COALESCE(NULLIF(_Longititude, ''), Longititude),
        MobileNumber = COALESCE(_MobileNumber, MobileNumber)
    WHERE StoreID = _storeID;
  END IF;
END $$
DELIMITER ;
