# Stand-in for the NMI / Cygnus card gateway (transact.php), also the gateway whose URL the app
# sends to AppAllarelApi.PaymentCard. Takes the gateway's form fields and answers its
# k=v&k=v format (response 1 approved, 2 declined, 3 error; response_code 100 approved).
# A sale needs an amount and card data. Declines unless switched to approve.
from standin import serve, form, next_id

def amount(value):
    try:
        return float(value) > 0
    except (TypeError, ValueError):
        return False

def handle(method, path, headers, body, state):
    f = form(body)
    kind = f.get("type") or "sale"
    if not (f.get("security_key") or (f.get("username") and f.get("password"))):
        response, code, text = "3", "300", "Authentication Failed"
    elif kind in ("refund", "void") and not f.get("transactionid"):
        response, code, text = "3", "300", "Transaction ID is required"
    elif kind in ("sale", "auth") and not amount(f.get("amount")):
        response, code, text = "3", "300", "Invalid amount"
    elif kind in ("sale", "auth") and not any(f.get(k) for k in ("ccnumber", "encrypted_payment", "payment_token", "customer_vault_id")):
        response, code, text = "3", "300", "No card data"
    elif state["approve"]:
        response, code, text = "1", "100", "SUCCESS"
    else:
        response, code, text = "2", "200", "DECLINE"
    approved = response == "1"
    answer = [("response", response), ("responsetext", text),
              ("authcode", next_id(state) if approved else ""),
              ("transactionid", f.get("transactionid") or next_id(state)),
              ("avsresponse", "Y" if approved else "N"), ("cvvresponse", "M" if approved else "N"),
              ("orderid", f.get("orderid", "")), ("type", kind), ("response_code", code)]
    return 200, "text/plain", "&".join("%s=%s" % kv for kv in answer)  # as the gateway answers: not URL-encoded

serve("nmi", handle)
