/*
 * A settings record holding one URL for rating the app.
 */
namespace Engine;

public record RateAppConfig(string Url);
