DROP PROCEDURE IF EXISTS sp_store_delivery_time;
DELIMITER $$
CREATE PROCEDURE sp_store_delivery_time(IN OperationType int, IN _WeekDay varchar(10), IN _TimeStart varchar(20), IN _TimeEnd varchar(20),
  IN _StoreId varchar(20), IN _UtcFromTime varchar(50), IN _UtcToTime varchar(50))
BEGIN
  -- 1: add a delivery time of a weekday, 2: the store's delivery times, 3: remove all of the store's delivery times
  IF OperationType = 1 THEN
    INSERT INTO tbl_store_delivery_time (StoreId, Weekday, TimeStart, TimeEnd, UtcFromTime, UtcToTime)
    VALUES (_StoreId, _WeekDay, _TimeStart, _TimeEnd, _UtcFromTime, _UtcToTime);
  ELSEIF OperationType = 2 THEN
    SELECT id, StoreId, Weekday, TimeStart, TimeEnd, UtcFromTime, UtcToTime FROM tbl_store_delivery_time
    WHERE StoreId = _StoreId ORDER BY Weekday, id;
  ELSEIF OperationType = 3 THEN
    DELETE FROM tbl_store_delivery_time WHERE StoreId = _StoreId;
  END IF;
END $$
DELIMITER ;
