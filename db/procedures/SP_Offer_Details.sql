DROP PROCEDURE IF EXISTS SP_Offer_Details;
DELIMITER $$
CREATE PROCEDURE SP_Offer_Details(
  IN _action int,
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
  
  IF _action = 1 THEN
    INSERT INTO tbl_store_offer_details (StoreID, TempleteID, Template_Name, Offer_No, Offer_Title, Discount_Flat, Discount_Percentage,
                                         Exp_Date_From, Exp_Date_To, Min_Order_Amount, Max_Order, Max_Discount, Is_Birthday_Offer, Status)
    SELECT Storeid, IFNULL(NULLIF(templeteid, ''), 0), (SELECT t.Template_Name FROM tbl_offer_template_master t WHERE t.TemplteID = templeteid),
           Offerno, Offertitle, IFNULL(NULLIF(Discount_Flat, ''), 0), IFNULL(NULLIF(Discount_Percentage, ''), 0),
           STR_TO_DATE(Exp_Date_From, '%Y:%m:%d'), STR_TO_DATE(Exp_Date_To, '%Y:%m:%d'), IFNULL(NULLIF(Min_Order_Amount, ''), 0),
           IFNULL(NULLIF(Max_Order, ''), 0), IFNULL(NULLIF(Max_Discount, ''), 0), IFNULL(NULLIF(Is_Birthday_Offer, ''), 0), IFNULL(NULLIF(status, ''), 1);
  END IF;
END $$
DELIMITER ;
