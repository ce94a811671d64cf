DROP PROCEDURE IF EXISTS SP_Store_DeliveryboyVolet;
DELIMITER $$
CREATE PROCEDURE SP_Store_DeliveryboyVolet(
  IN _action INT,
  IN _StoreID BIGINT,
  IN _deliveryBoyID BIGINT,
  IN _voletIDs BIGINT,
  IN _paidDate DATETIME,
  IN PaidBy INT)
BEGIN
  -- 1: unpaid entries, 2: wallet summary per delivery boy, 3: mark one entry paid,
  -- 4: paid entries, 5: mark all unpaid entries of a delivery boy paid.
  -- Only delivered orders (IsComplete = 1) count; a NULL delivery boy lists the whole store.
  IF _action = 1 THEN
    SELECT v.VoletID, v.DeliveryBoyID, d.FirstName, d.LastName, v.Del_Charge_Amount, v.Tip_Amount,
           v.Total_Amount, v.OrderNo, v.EntryDate
    FROM tbl_delivaryboy_volet_detail v
    INNER JOIN tbl_deliveryboy_detail d ON d.DeliveryBoyID = v.DeliveryBoyID
    WHERE v.StoreID = _StoreID AND v.IsComplete = 1 AND v.IsPaid = 0
      AND (_deliveryBoyID IS NULL OR v.DeliveryBoyID = _deliveryBoyID)
    ORDER BY v.EntryDate DESC, v.VoletID DESC;
  ELSEIF _action = 2 THEN
    SELECT d.DeliveryBoyID, d.FirstName, d.LastName,
           SUM(v.Del_Charge_Amount) AS delamount,
           SUM(v.Tip_Amount) AS tipamount,
           SUM(CASE WHEN v.IsPaid = 1 THEN v.Total_Amount ELSE 0 END) AS totalpaidamount,
           SUM(CASE WHEN v.IsPaid = 0 THEN v.Total_Amount ELSE 0 END) AS totalunpaidamount,
           SUM(v.Total_Amount) AS totalamount
    FROM tbl_delivaryboy_volet_detail v
    INNER JOIN tbl_deliveryboy_detail d ON d.DeliveryBoyID = v.DeliveryBoyID
    WHERE v.StoreID = _StoreID AND v.IsComplete = 1
    GROUP BY d.DeliveryBoyID, d.FirstName, d.LastName
    ORDER BY d.FirstName, d.LastName;
  ELSEIF _action = 3 THEN
    UPDATE tbl_delivaryboy_volet_detail
    SET IsPaid = 1, PaidDate = _paidDate, Paid_By = PaidBy
    WHERE VoletID = _voletIDs AND StoreID = _StoreID AND IsPaid = 0;
  ELSEIF _action = 4 THEN
    SELECT v.VoletID, v.DeliveryBoyID, d.FirstName, d.LastName, v.Del_Charge_Amount, v.Tip_Amount,
           v.Total_Amount, v.OrderNo, v.EntryDate, v.PaidDate
    FROM tbl_delivaryboy_volet_detail v
    INNER JOIN tbl_deliveryboy_detail d ON d.DeliveryBoyID = v.DeliveryBoyID
    WHERE v.StoreID = _StoreID AND v.IsComplete = 1 AND v.IsPaid = 1
      AND (_deliveryBoyID IS NULL OR v.DeliveryBoyID = _deliveryBoyID)
    ORDER BY v.PaidDate DESC, v.VoletID DESC;
  ELSEIF _action = 5 THEN
    UPDATE tbl_delivaryboy_volet_detail
    SET IsPaid = 1, PaidDate = _paidDate, Paid_By = PaidBy
    WHERE DeliveryBoyID = _deliveryBoyID AND StoreID = _StoreID AND IsComplete = 1 AND IsPaid = 0;
  END IF;
END $$
DELIMITER ;
