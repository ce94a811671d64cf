DROP PROCEDURE IF EXISTS SP_Upload_Invetory_ReportInsert;
DELIMITER $$
CREATE PROCEDURE SP_Upload_Invetory_ReportInsert(
  IN _POSID varchar(50),
  IN _StoreID varchar(50),
  IN _TotalNewAded int,
  IN _TotalUpated int,
  IN _TotalRecors int,
  IN _TotalVirtual int,
  IN _TotalAded int,
  IN _totalApvPending int
)
BEGIN
  -- one line of the POS inventory-update log
  INSERT INTO tbl_inventor_upate_detail (POSID, StoreID, TotalNewAded, TotalUpated, TotalRecors, TotalVirtual, TotalAded, `DateTime`)
  VALUES (_POSID, CAST(IFNULL(NULLIF(_StoreID, ''), '0') AS SIGNED), _TotalNewAded, _TotalUpated, _TotalRecors, _TotalVirtual, _TotalAded, NOW());
END $$
DELIMITER ;
