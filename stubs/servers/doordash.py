# Stand-in for the DoorDash Drive API (v1). Quotes an estimate from the request
# (POST /drive/v1/estimates), keeps the deliveries it is asked to create
# (POST /drive/v1/deliveries), reports them (GET /drive/v1/deliveries/{id}) and cancels them
# (PUT /drive/v1/deliveries/{id}/cancel). Fees are in cents.
import datetime, json, re
from standin import serve, next_id

deliveries = {}

def fee_for(req):
    value = int(float(req.get("order_value") or 0))
    return 499 + value // 100

def missing_address(req, key):
    a = req.get(key) or {}
    return [{"field": key, "error": "%s is required" % part} for part in ("street", "city", "zip_code") if not a.get(part)]

def handle(method, path, headers, body, state):
    if not (headers.get("Authorization") or "").startswith("Bearer "):
        return 401, "application/json", json.dumps({"message": "Authentication required"})
    try:
        req = json.loads(body) if body else {}
    except ValueError:
        return 400, "application/json", json.dumps({"message": "Invalid JSON"})
    now = datetime.datetime.utcnow()
    iso = lambda minutes: (now + datetime.timedelta(minutes=minutes)).strftime("%Y-%m-%dT%H:%M:%SZ")
    if method == "POST" and path == "/drive/v1/estimates":
        errors = missing_address(req, "pickup_address") + missing_address(req, "dropoff_address")
        if errors:
            return 400, "application/json", json.dumps({"field_errors": errors})
        return 200, "application/json", json.dumps({
            "id": next_id(state), "fee": fee_for(req), "currency": "USD",
            "pickup_time": iso(15), "delivery_time": iso(45),
            "pickup_window_start_time": iso(10), "pickup_window_end_time": iso(20),
            "dropoff_address": req.get("dropoff_address")})
    if method == "POST" and path == "/drive/v1/deliveries":
        errors = missing_address(req, "pickup_address") + missing_address(req, "dropoff_address")
        if errors:
            return 400, "application/json", json.dumps({"field_errors": errors})
        did = next_id(state)
        delivery = {"id": did, "status": "scheduled", "dasher_status": "unassigned", "fee": fee_for(req),
                    "tip": req.get("tip", 0), "currency": "USD",
                    "quantity": req.get("num_items") or sum(int(i.get("quantity") or 0) for i in req.get("items") or []),
                    "delivery_tracking_url": "http://127.0.0.1/track/%s" % did,
                    "driver_reference_tag": req.get("driver_reference_tag"),
                    "pickup_address": req.get("pickup_address"), "dropoff_address": req.get("dropoff_address"),
                    "customer": req.get("customer"), "estimated_pickup_time": iso(15),
                    "estimated_delivery_time": iso(45), "dasher": None}
        deliveries[did] = delivery
        return 200, "application/json", json.dumps(delivery)
    m = re.match(r"^/drive/v1/deliveries/([^/]+)(/cancel)?$", path)
    if m and m.group(1) in deliveries:
        delivery = deliveries[m.group(1)]
        if method == "GET" and not m.group(2):
            return 200, "application/json", json.dumps(delivery)
        if method == "PUT" and m.group(2):
            if delivery["status"] in ("delivered", "cancelled"):
                return 400, "application/json", json.dumps({"message": "Delivery cannot be cancelled in status %s" % delivery["status"]})
            delivery.update(status="cancelled", cancelled_at=iso(0), cancellation_reason=req.get("reason_code"))
            return 200, "application/json", json.dumps(delivery)
    return 404, "application/json", json.dumps({"message": "Not found"})

serve("doordash", handle)
