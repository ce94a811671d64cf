DROP PROCEDURE IF EXISTS SP_GetStoreOrderdetail;
DELIMITER $$
CREATE PROCEDURE SP_GetStoreOrderdetail(
  IN _action int,
  IN _orderno varchar(50),
  IN _storeID int,
  IN _CustID decimal(20,0)
)
BEGIN
  -- 1: the store, the customer, the payments, the items and the order, for the order mails
  IF _action = 1 THEN
    SELECT sm.EmailId AS EmailID, sm.StoreName, sm.Address1, sm.Address2, sm.City, sm.ZipCode, sm.MobileNumber
      FROM tbl_storemaster sm WHERE sm.StoreID = _storeID;
    SELECT cm.First_Name, cm.Last_Name, cm.Phone, cm.Email
      FROM tbl_order_master om JOIN tbl_customer_master cm ON cm.CustomerID = om.CustomerID
     WHERE om.OrderNo = CAST(_orderno AS UNSIGNED);
    SELECT pd.OrderNumber, pd.Amount FROM tbl_payment_details pd WHERE pd.OrderNumber = CAST(_orderno AS UNSIGNED);
    SELECT od.Product_Name, od.Qty, od.UnitPrice, od.Tax_Amount, od.Deposit_Amount, od.Discount
      FROM tbl_order_detail od WHERE od.OrderNo = CAST(_orderno AS UNSIGNED);
    SELECT om.Order_Detail_Type, om.Order_Delivary_Type, om.Shipping_First_name, om.Shipping_Last_name, om.Shipping_Address1, om.Shipping_Address2,
           om.Shipping_City, om.OrderNo, om.Order_Date, om.Payment_Type, om.Total_Payment_Amount, om.Total_GiftCard_Reddem_value, om.Total_Unit_Price,
           om.Total_Tax_Amount, om.Total_Delivery_Charge, om.Self_Pickup_Charge, om.Total_Discount, om.Order_Tip_Amount, om.Total_Deposit_Amount
      FROM tbl_order_master om WHERE om.OrderNo = CAST(_orderno AS UNSIGNED);
  END IF;
END $$
DELIMITER ;
