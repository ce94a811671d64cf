DROP PROCEDURE IF EXISTS sp_Count_Transaction_Number;
DELIMITER $$
CREATE PROCEDURE sp_Count_Transaction_Number()
BEGIN
  -- last transaction number given to an order: yy + running number
  SELECT om.TransactionNumber AS transaction_no
    FROM tbl_order_master om
   WHERE IFNULL(om.TransactionNumber, '') <> ''
   ORDER BY CAST(SUBSTRING(om.TransactionNumber, 3) AS UNSIGNED) DESC, om.OrderID DESC
   LIMIT 1;
END $$
DELIMITER ;
