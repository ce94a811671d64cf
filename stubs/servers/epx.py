# Stand-in for EPX (secure.epx.com). DbCustomerCard.EPX_Cancel_Transaction posts the form
# fields AMOUNT, TERMINAL_NBR, DBA_NBR, ORIG_AUTH_GUID, TRAN_TYPE, CUST_NBR, BATCH_ID, TRAN_NBR,
# MERCH_NBR, CARD_ENT_METH and parses <RESPONSE><FIELDS><FIELD KEY="...">; AUTH_RESP "00" is
# approved. Declines unless switched to approve.
import datetime
from xml.sax.saxutils import escape, quoteattr
from standin import serve, form, next_id

def handle(method, path, headers, body, state):
    f = form(body)
    if not f.get("ORIG_AUTH_GUID") or not f.get("CUST_NBR"):
        resp, text = "12", "INVALID TRANS"
    elif state["approve"]:
        resp, text = "00", "APPROVAL"
    else:
        resp, text = "05", "DECLINED"
    now = datetime.datetime.now()
    fields = [("MSG_VERSION", "003")] + [(k, f.get(k, "")) for k in
              ("CUST_NBR", "MERCH_NBR", "DBA_NBR", "TERMINAL_NBR", "TRAN_TYPE", "BATCH_ID", "TRAN_NBR")] + [
        ("LOCAL_DATE", now.strftime("%m%d%Y")), ("LOCAL_TIME", now.strftime("%H%M%S")),
        ("AUTH_GUID", next_id(state, "G")), ("AUTH_RESP", resp), ("AUTH_CODE", next_id(state) if resp == "00" else ""),
        ("AUTH_RESP_TEXT", text), ("AUTH_AMOUNT_REQUESTED", f.get("AMOUNT", "")),
        ("AUTH_AMOUNT", f.get("AMOUNT", "") if resp == "00" else "0.00"), ("ORIG_TRAN_TYPE", "CCE1")]
    xml = "<RESPONSE><FIELDS>" + "".join("<FIELD KEY=%s>%s</FIELD>" % (quoteattr(k), escape(v)) for k, v in fields) + "</FIELDS></RESPONSE>"
    return 200, "text/xml", xml

serve("epx", handle)
