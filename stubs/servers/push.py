# Stand-in for the push services (Firebase Cloud Messaging for Android, APNs for the three iOS
# apps). CommonMethods posts {to, notification{title, body}, data} to /push/android or
# /push/ios/{customer|merchant|deliveryboy}; each message is kept, and the answer is FCM's shape.
import json
from standin import serve, next_id

def handle(method, path, headers, body, state):
    try:
        msg = json.loads(body or "{}")
    except ValueError:
        return 400, "application/json", json.dumps({"error": "InvalidJson"})
    if not msg.get("to"):
        result = {"error": "MissingRegistration"}
    else:
        result = {"message_id": next_id(state, "0:")}
    ok = "message_id" in result
    return 200, "application/json", json.dumps({"multicast_id": next_id(state), "success": int(ok),
                                                "failure": int(not ok), "results": [result]})

serve("push", handle)
