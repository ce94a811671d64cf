# Stand-in for the SMS service (Nexmo/Vonage /sms/json). SMS.SendOrderAlertToStoreAdmin posts
# the form fields to, from, text; each message is kept, and the answer is Nexmo's JSON shape.
import json
from standin import serve, form, next_id

def handle(method, path, headers, body, state):
    f = form(body)
    if not f.get("to"):
        message = {"status": "2", "error-text": "Missing to param"}
    elif not f.get("text"):
        message = {"status": "2", "error-text": "Missing text param"}
    else:
        message = {"to": f["to"], "message-id": next_id(state), "status": "0"}
    return 200, "application/json", json.dumps({"message-count": "1", "messages": [message]})

serve("sms", handle)
