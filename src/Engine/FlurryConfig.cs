/*
 * A settings record holding a primary and a secondary API key.
 */
namespace Engine;

public record FlurryConfig(string ApiKey, string SecondaryApiKey);
