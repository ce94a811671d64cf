# Stand-in for the payment "create-transaction" service (a Node.js tunnel to the card gateway).
# DbCustomerCard posts {username, password, cardInfo{type, amount, encrypted_payment |
# transactionid}, billingInfo, shippingInfo} to /api/transaction/create-transaction and reads
# {status, code, message, _paymentResponse{response_code, responsetext, authcode, transactionid,
# avsresponse, cvvresponse}}; response_code "100" is approved. Declines unless switched to approve.
import json
from standin import serve, next_id

def handle(method, path, headers, body, state):
    try:
        req = json.loads(body or "{}")
    except ValueError:
        return 400, "application/json", json.dumps({"status": False, "code": 400, "message": "Invalid JSON"})
    card = req.get("cardInfo") or {}
    if not req.get("username") or not req.get("password"):
        code, text = "300", "Authentication Failed"
    elif not card.get("amount"):
        code, text = "300", "Invalid amount"
    elif state["approve"]:
        code, text = "100", "SUCCESS" if card.get("type") != "refund" else "REFUND SUCCESS"
    else:
        code, text = "200", "DECLINE"
    approved = code == "100"
    answer = {"status": True, "code": 200, "message": text, "_paymentResponse": {
        "response_code": code, "responsetext": text,
        "authcode": next_id(state) if approved else "",
        "transactionid": card.get("transactionid") or next_id(state),
        "avsresponse": "Y" if approved else "N", "cvvresponse": "M" if approved else "N"}}
    return 200, "application/json", json.dumps(answer)

serve("paytunnel", handle)
