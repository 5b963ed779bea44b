/*
 * A settings record pairing an API key with a LogSeverity notify level.
 */
using Bugsnag;

namespace Engine;

public record BugsnagConfig(string ApiKey, LogSeverity NotifyLevel);
