using Xunit;

// The parts keep process-wide singletons (the authentication controller, the tag tables, the NFC
// controller) and the tests share one MQTT broker: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
