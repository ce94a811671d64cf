DROP PROCEDURE IF EXISTS Get_Offer_Details_Datewise;
DELIMITER $$
CREATE PROCEDURE Get_Offer_Details_Datewise(IN storeid varchar(20), IN fromdate varchar(20), IN todate varchar(20))
BEGIN
  
  SELECT o.Offer_No, o.Offer_Title, o.Discount_Flat, o.Discount_Percentage, o.Exp_Date_From, o.Exp_Date_To, o.Min_Order_Amount, o.Status,
         o.OfferID, o.Template_Name, o.TempleteID, o.Max_Discount, o.Max_Order, o.Is_Birthday_Offer
    FROM tbl_store_offer_details o
   WHERE o.StoreID = storeid
     AND DATE(o.Exp_Date_From) <= STR_TO_DATE(todate, '%Y:%m:%d') AND DATE(o.Exp_Date_To) >= STR_TO_DATE(fromdate, '%Y:%m:%d')
   ORDER BY o.Exp_Date_From;
END $$
DELIMITER ;
