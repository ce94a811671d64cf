DROP PROCEDURE IF EXISTS SP_Admin_Slider;
DELIMITER $$
CREATE PROCEDURE SP_Admin_Slider(
  IN _action int,
  IN brandid varchar(50),
  IN categoryid varchar(50),
  IN displayorder varchar(20),
  IN link varchar(1000),
  IN imagepath varchar(500),
  IN imageid varchar(50),
  IN status varchar(10),
  IN itemcode varchar(100)
)
BEGIN
  -- 1 list, 2 insert, 3 update with image, 4 delete, 5 active/deactive, 6 count, 7 update without image
  IF _action = 1 THEN
    SELECT s.Display_Order, s.ImageID, s.ImagePath, s.Status, s.BrandID, s.CategoryID, s.ItemCode, s.Link, c.Category_Name, b.BrandName
      FROM tbl_slider_master s
      LEFT JOIN tbl_category_master c ON c.CategoryID = s.CategoryID
      LEFT JOIN tbl_brand_masterr b ON b.BrandID = s.BrandID
     ORDER BY CAST(s.Display_Order AS UNSIGNED), s.ImageID;
  ELSEIF _action = 2 THEN
    INSERT INTO tbl_slider_master (ImagePath, Display_Order, BrandID, CategoryID, ItemCode, Link, Status, CreateDate)
    VALUES (imagepath, displayorder, NULLIF(brandid, ''), NULLIF(categoryid, ''), itemcode, link, IFNULL(NULLIF(status, ''), 1), NOW());
  ELSEIF _action = 3 THEN
    UPDATE tbl_slider_master s
       SET s.ImagePath = imagepath, s.Display_Order = displayorder, s.BrandID = NULLIF(brandid, ''),
           s.CategoryID = NULLIF(categoryid, ''), s.ItemCode = itemcode, s.Link = link
     WHERE s.ImageID = imageid;
  ELSEIF _action = 7 THEN
    UPDATE tbl_slider_master s
       SET s.Display_Order = displayorder, s.BrandID = NULLIF(brandid, ''),
           s.CategoryID = NULLIF(categoryid, ''), s.ItemCode = itemcode, s.Link = link
     WHERE s.ImageID = imageid;
  ELSEIF _action = 4 THEN
    DELETE s FROM tbl_slider_master s WHERE s.ImageID = imageid;
  ELSEIF _action = 5 THEN
    UPDATE tbl_slider_master s SET s.Status = status WHERE s.ImageID = imageid;
  ELSEIF _action = 6 THEN
    SELECT COUNT(*) AS totalslider FROM tbl_slider_master;
  END IF;
END $$
DELIMITER ;
