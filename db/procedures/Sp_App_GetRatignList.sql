DROP PROCEDURE IF EXISTS Sp_App_GetRatignList;
DELIMITER $$
CREATE PROCEDURE Sp_App_GetRatignList(IN _action int, IN _storeID varchar(20), IN _dlboyID varchar(20), IN _stRatePoint double,
  IN _stRateNo double, IN _lbRatePoint double, IN _dlbRateNo double)
BEGIN
  IF _action = 1 THEN
    -- the store's ratings: each rating value and how often it was given
    SELECT StoreRatingPoint AS _ratevalue, COUNT(*) AS _cntvalue FROM tbl_rating_details
     WHERE StoreID = _storeID AND StoreRatingPoint > 0 GROUP BY StoreRatingPoint;
  ELSEIF _action = 2 THEN
    -- the delivery boy's ratings
    SELECT DelivaryBoyRatingPoint AS _ratevalue, COUNT(*) AS _cntvalue FROM tbl_rating_details
     WHERE DeliveryBoyID = _dlboyID AND DelivaryBoyRatingPoint > 0 GROUP BY DelivaryBoyRatingPoint;
  ELSEIF _action = 3 THEN
    -- store the averages
    UPDATE tbl_storemaster SET Total_Rating = _stRatePoint, No_Of_Rating = CAST(_stRateNo AS UNSIGNED) WHERE StoreID = _storeID;
    UPDATE tbl_deliveryboy_detail SET Total_Rating = _lbRatePoint, No_Of_Rating = _dlbRateNo WHERE DeliveryBoyID = _dlboyID;
  END IF;
END $$
DELIMITER ;
