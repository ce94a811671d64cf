DROP PROCEDURE IF EXISTS SP_App_RatingDetail;
DELIMITER $$
CREATE PROCEDURE SP_App_RatingDetail(IN posid varchar(50), IN orderno varchar(50), IN _action int, IN customerid varchar(20),
  IN storeratingpoint varchar(10), IN delivaryboyratingpoint varchar(10), IN fedbackmessage varchar(2000), IN deliveryboyid varchar(20),
  IN ratingdate datetime, IN storeid varchar(20))
BEGIN
  -- 1: the customer rates the store and the delivery boy of an order
  IF _action = 1 THEN
    INSERT INTO tbl_rating_details (POSID, OrderNo, CustomerID, StoreID, DeliveryBoyID, StoreRatingPoint, DelivaryBoyRatingPoint, FedBackMessage, RatingDate)
    VALUES (posid, orderno, IFNULL(NULLIF(customerid, ''), 0), IFNULL(NULLIF(storeid, ''), 0), IFNULL(NULLIF(deliveryboyid, ''), 0),
            IFNULL(NULLIF(storeratingpoint, ''), 0), IFNULL(NULLIF(delivaryboyratingpoint, ''), 0), fedbackmessage, ratingdate);
  END IF;
END $$
DELIMITER ;
