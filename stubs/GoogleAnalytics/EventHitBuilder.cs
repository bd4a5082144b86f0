// Stand-in for EventHitBuilder (Google Analytics v4 plugin for Unity), written from the project's call sites.

/// <summary>Collects the fields of one event hit.</summary>
public class EventHitBuilder
{
	private string category = string.Empty;
	private string action = string.Empty;
	private string label = string.Empty;
	private long value;

	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		action = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel)
	{
		label = eventLabel;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue)
	{
		value = eventValue;
		return this;
	}

	/// <summary>The hit as one log line.</summary>
	internal string Describe()
	{
		return "category=" + category + ", action=" + action + ", label=" + label + ", value=" + value;
	}
}
