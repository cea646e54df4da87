/*
 * Two property attributes store tooltip text as read-only fields, and one of them also stores a
 * min and max range. Field wraps a string that ToString returns unchanged.
 */
using UnityEngine;

public class RangedTooltipAttribute : PropertyAttribute {
    public readonly float min;
    public readonly float max;
    public readonly string text;
 
    /// <summary>
    /// The range is stored as given; nothing checks that min is at most max.
    /// </summary>
    public RangedTooltipAttribute(string text, float min, float max) {
        this.text = text;
        this.min = min;
        this.max = max;
    }
}

public class TooltipAttribute : PropertyAttribute {
	public readonly string text;
	
	public TooltipAttribute(string text) {
		this.text = text;
	}
}

public class Field {
	private readonly string parameter;
	public Field(string parameter) {
		this.parameter = parameter;
	}
	public override string ToString() {
		return this.parameter;
	}
}
