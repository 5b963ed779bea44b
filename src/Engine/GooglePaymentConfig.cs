/*
 * A settings record holding a payment license key.
 */
namespace Engine;

public record GooglePaymentConfig(string LicenseKey);
