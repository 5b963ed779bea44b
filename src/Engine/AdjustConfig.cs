/*
 * A settings record holding a single app token.
 */
namespace Engine;

public record AdjustConfig(string AppToken);
