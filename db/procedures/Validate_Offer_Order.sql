DROP PROCEDURE IF EXISTS Validate_Offer_Order;
DELIMITER $$
CREATE PROCEDURE Validate_Offer_Order(IN _action int, IN _storeid varchar(20), IN _custId varchar(20))
BEGIN
  -- 1: how many orders the customer has placed with the store (0 = first order)
  IF _action = 1 THEN
    SELECT COUNT(*) AS totalorder FROM tbl_order_master
     WHERE StoreID = _storeid AND CustomerID = _custId AND ProcessStatus NOT IN ('In Queue', 'Not Accept', 'Cancelled');
  END IF;
END $$
DELIMITER ;
