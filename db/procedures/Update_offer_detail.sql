DROP PROCEDURE IF EXISTS Update_offer_detail;
DELIMITER $$
CREATE PROCEDURE Update_offer_detail(
  IN offerid varchar(20),
  IN Storeid varchar(20),
  IN templeteid varchar(20),
  IN Offerno varchar(100),
  IN Offertitle varchar(500),
  IN Discount_Flat varchar(20),
  IN Discount_Percentage varchar(20),
  IN Exp_Date_From varchar(20),
  IN Exp_Date_To varchar(20),
  IN Min_Order_Amount varchar(20),
  IN status varchar(10),
  IN Max_Order varchar(20),
  IN Max_Discount varchar(20),
  IN Is_Birthday_Offer varchar(10)
)
BEGIN
  
  UPDATE tbl_store_offer_details o
     SET o.TempleteID = IFNULL(NULLIF(templeteid, ''), 0),
         o.Template_Name = (SELECT t.Template_Name FROM tbl_offer_template_master t WHERE t.TemplteID = templeteid),
         o.Offer_No = Offerno, o.Offer_Title = Offertitle,
         o.Discount_Flat = IFNULL(NULLIF(Discount_Flat, ''), 0), o.Discount_Percentage = IFNULL(NULLIF(Discount_Percentage, ''), 0),
         o.Exp_Date_From = STR_TO_DATE(Exp_Date_From, '%Y:%m:%d'), o.Exp_Date_To = STR_TO_DATE(Exp_Date_To, '%Y:%m:%d'),
         o.Min_Order_Amount = IFNULL(NULLIF(Min_Order_Amount, ''), 0), o.Max_Order = IFNULL(NULLIF(Max_Order, ''), 0),
         o.Max_Discount = IFNULL(NULLIF(Max_Discount, ''), 0), o.Is_Birthday_Offer = IFNULL(NULLIF(Is_Birthday_Offer, ''), 0),
         o.Status = IFNULL(NULLIF(status, ''), o.Status)
   WHERE o.OfferID = offerid AND o.StoreID = Storeid;
END $$
DELIMITER ;
