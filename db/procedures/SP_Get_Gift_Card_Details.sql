DROP PROCEDURE IF EXISTS SP_Get_Gift_Card_Details;
DELIMITER $$
CREATE PROCEDURE SP_Get_Gift_Card_Details(IN _storeID varchar(50), IN _proccessstatus varchar(50), IN _offset int, IN _limit int)
BEGIN
  -- the store's gift-card sales in the given status (paid ones are Delivered), a page at a time, newest first, + the count
  DECLARE _sid bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  SELECT om.OrderNo, om.ProcessStatus, om.Order_Detail_Type, rc.First_Name AS receiverfirstname, rc.Last_Name AS receiverlastname,
         om.Total_Payment_Amount, IFNULL(NULLIF(g.Recever_Mobile_Number, ''), rc.Phone) AS receiverphone,
         sc.First_Name AS senderfirstname, sc.Last_Name AS senderlastname, om.Order_Date
    FROM tbl_order_master om
    LEFT JOIN gift_card_order_details g ON g.OrderNo = om.OrderNo
    LEFT JOIN tbl_customer_master rc ON rc.CustomerID = g.Reciever_CustomerID
    LEFT JOIN tbl_customer_master sc ON sc.CustomerID = IFNULL(NULLIF(g.SendCustomerId, 0), om.CustomerID)
   WHERE om.StoreID = _sid AND om.Order_Detail_Type = 'GIFTCARD' AND om.ProcessStatus = _proccessstatus
   ORDER BY om.Order_Date DESC, om.OrderID DESC
   LIMIT _limit OFFSET _offset;
  SELECT COUNT(*) AS TotalRecord FROM tbl_order_master om
   WHERE om.StoreID = _sid AND om.Order_Detail_Type = 'GIFTCARD' AND om.ProcessStatus = _proccessstatus;
END $$
DELIMITER ;
