DROP PROCEDURE IF EXISTS SP_Admin_Brand;
DELIMITER $$
CREATE PROCEDURE SP_Admin_Brand(
  IN _action int,
  IN categoryname varchar(200),
  IN categoryid varchar(50),
  IN smalldescription varchar(1000),
  IN displayorder varchar(20),
  IN title varchar(200),
  IN imagepath varchar(500),
  IN status varchar(10),
  IN brandid varchar(50),
  IN brandname varchar(200)
)
BEGIN
  -- 1 list, 2 same name in the category, 3 insert, 4 update without image, 5 update with image, 6 status
  IF _action = 1 THEN
    SELECT b.CategoryID AS catid, b.BrandID AS brandid, c.Category_Name AS catname, b.BrandName AS brandname, b.Title AS title,
           b.Status AS status, b.Small_description AS smalldescription, b.Display_Order AS disporder, b.ImagePath AS imgpath
      FROM tbl_brand_masterr b
      LEFT JOIN tbl_category_master c ON c.CategoryID = b.CategoryID
     ORDER BY b.BrandName;
  ELSEIF _action = 2 THEN
    SELECT b.BrandID FROM tbl_brand_masterr b
     WHERE b.BrandName = TRIM(brandname) AND b.CategoryID = categoryid;
  ELSEIF _action = 3 THEN
    INSERT INTO tbl_brand_masterr (BrandName, CategoryID, Title, Small_description, ImagePath, Display_Order, Status)
    VALUES (TRIM(brandname), categoryid, title, smalldescription, imagepath, NULLIF(displayorder, ''), 1);
  ELSEIF _action = 4 THEN
    UPDATE tbl_brand_masterr b
       SET b.BrandName = TRIM(brandname), b.CategoryID = categoryid, b.Title = title, b.Small_description = smalldescription,
           b.Display_Order = NULLIF(displayorder, '')
     WHERE b.BrandID = brandid;
  ELSEIF _action = 5 THEN
    UPDATE tbl_brand_masterr b
       SET b.BrandName = TRIM(brandname), b.CategoryID = categoryid, b.Title = title, b.Small_description = smalldescription,
           b.Display_Order = NULLIF(displayorder, ''), b.ImagePath = imagepath
     WHERE b.BrandID = brandid;
  ELSEIF _action = 6 THEN
    UPDATE tbl_brand_masterr b SET b.Status = status WHERE b.BrandID = brandid;
  END IF;
END $$
DELIMITER ;
