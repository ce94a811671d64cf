DROP PROCEDURE IF EXISTS Get_Offer_Details;
DELIMITER $$
CREATE PROCEDURE Get_Offer_Details(IN _action int, IN Storeid varchar(20), IN Offerid varchar(20), IN status varchar(10))
BEGIN
  
  IF _action = 1 OR _action = 4 THEN
    SELECT o.Offer_No, o.Offer_Title, o.Discount_Flat, o.Discount_Percentage, o.Exp_Date_From, o.Exp_Date_To, o.Min_Order_Amount, o.Status,
           o.OfferID, o.Template_Name, o.TempleteID, o.Max_Discount, o.Max_Order, o.Is_Birthday_Offer
      FROM tbl_store_offer_details o WHERE o.StoreID = Storeid ORDER BY o.OfferID DESC;
  ELSEIF _action = 2 THEN
    UPDATE tbl_store_offer_details o SET o.Status = status WHERE o.OfferID = Offerid AND o.StoreID = Storeid;
  ELSEIF _action = 3 THEN
    SELECT t.TemplteID, t.Template_Name FROM tbl_offer_template_master t WHERE t.Status = 1 ORDER BY t.TemplteID;
  END IF;
END $$
DELIMITER ;
