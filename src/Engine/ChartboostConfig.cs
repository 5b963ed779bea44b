/*
 * A settings record holding an app id and an app signature.
 */
namespace Engine;

public record ChartboostConfig(string AppId, string AppSignature);
