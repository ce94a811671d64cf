DROP PROCEDURE IF EXISTS Get_Store_Offer_List_App_Side;
DELIMITER $$
CREATE PROCEDURE Get_Store_Offer_List_App_Side(IN _action int, IN _Storeid varchar(20), IN _CustomeriD varchar(20))
BEGIN
  IF _action = 1 THEN
    -- the store's running offers
    SELECT OfferID, StoreID, TempleteID, Offer_No, Offer_Title, Discount_Flat, Discount_Percentage, Use_Multiple, Exp_Date_From, Exp_Date_To,
           Min_Order_Amount, Template_Name, Max_Discount, Max_Order
      FROM tbl_store_offer_details
     WHERE StoreID = _Storeid AND Status = 1 AND Is_Birthday_Offer = 0
       AND CURDATE() BETWEEN DATE(IFNULL(Exp_Date_From, CURDATE())) AND DATE(IFNULL(Exp_Date_To, CURDATE()))
     ORDER BY OfferID;
  ELSEIF _action = 2 THEN
    -- the store's running birthday offers
    SELECT OfferID, StoreID, TempleteID, Offer_No, Offer_Title, Discount_Flat, Discount_Percentage, Use_Multiple, Exp_Date_From, Exp_Date_To,
           Min_Order_Amount, Template_Name, Max_Discount, Max_Order
      FROM tbl_store_offer_details
     WHERE StoreID = _Storeid AND Status = 1 AND Is_Birthday_Offer = 1
       AND CURDATE() BETWEEN DATE(IFNULL(Exp_Date_From, CURDATE())) AND DATE(IFNULL(Exp_Date_To, CURDATE()))
     ORDER BY OfferID;
  ELSEIF _action = 3 THEN
    -- the customer, when today is the customer's birthday
    SELECT CustomerID FROM tbl_customer_master
     WHERE CustomerID = _CustomeriD AND Status = 1 AND MONTH(DOB) = MONTH(CURDATE()) AND DAY(DOB) = DAY(CURDATE());
  END IF;
END $$
DELIMITER ;
