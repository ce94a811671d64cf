DROP PROCEDURE IF EXISTS Sp_Get_Store_Info_Time_Details;
DELIMITER $$
CREATE PROCEDURE Sp_Get_Store_Info_Time_Details(IN _action int, IN _storeid varchar(20))
BEGIN
  -- 1: the store's opening hours, then its delivery hours
  IF _action = 1 THEN
    SELECT Weekday AS weekday, TimeStart, TimeEnd, id, StoreId FROM tbl_store_sale_time WHERE StoreId = _storeid ORDER BY Weekday, id;
    SELECT Weekday AS weekday, TimeStart, TimeEnd, id, StoreId FROM tbl_store_delivery_time WHERE StoreId = _storeid ORDER BY Weekday, id;
  END IF;
END $$
DELIMITER ;
