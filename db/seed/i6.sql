-- Delivery methods a store can be set to deliver through (A20); no job creates them.
INSERT INTO tbl_delivery_through_type_master (ID, Delivery_Through_Type)
SELECT 1, 'DOOR DASH DELIVERY' WHERE NOT EXISTS (SELECT 1 FROM tbl_delivery_through_type_master WHERE ID = 1);
