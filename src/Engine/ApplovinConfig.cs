/*
 * A settings record with no values.
 */
namespace Engine;

public record ApplovinConfig();
