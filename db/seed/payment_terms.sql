-- How a delivery boy is paid per order (S10 form, wallet S11): the terms the order code names; no job creates them.
INSERT INTO tbl_payment_term_master (PaymentTermID, PaymentTermText)
SELECT t.id, t.txt FROM (SELECT 1 AS id, 'BOTH TIP AND DELIVERY CHARGE' AS txt UNION ALL SELECT 2, 'ONLY TIP') t
WHERE NOT EXISTS (SELECT 1 FROM tbl_payment_term_master p WHERE p.PaymentTermID = t.id);
