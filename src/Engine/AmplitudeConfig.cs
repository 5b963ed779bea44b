/*
 * A settings record holding an API key and a secret key.
 */
namespace Engine;

public record AmplitudeConfig(string ApiKey, string SecretKey);
