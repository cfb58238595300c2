// The host's side of the UI kit stand-in: clicks, hovers, drags and sliders by path, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class NGUIDriver
{
	static Dictionary<Type, bool> clickable = new Dictionary<Type, bool>();

	// Sends OnClick, unless the object's collider or a button on it or above it is disabled.
	public static bool Click(string path)
	{
		GameObject go = Driver.Find(path);
		if (go == null || Disabled(go))
			return false;
		go.SendMessage("OnClick");
		return true;
	}

	public static bool Hover(string path, bool on) { return Send(path, "OnHover", on); }

	// Sets a slider or progress bar as a drag would, then runs the bar's drag-end callback.
	public static bool SetSlider(string path, float value)
	{
		GameObject go = Driver.Find(path);
		UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
		UIProgressBar bar = go != null ? go.GetComponent<UIProgressBar>() : null;
		if (slider != null)
			slider.sliderValue = value;
		if (bar == null)
			return slider != null;
		bar.value = value;
		if (bar.onDragFinished != null)
			bar.onDragFinished();
		return true;
	}

	// Every active UI root (# path) as indented lines: "text" for labels, [name] for sprites,
	// <path> for what takes clicks, <path> = value for sliders; then the debug overlay.
	public static string Render()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Driver.Roots)
			FindRoots(root, sb);
		foreach (string line in Driver.GuiLines)
			sb.Append("gui: ").Append(line).Append('\n');
		return sb.ToString();
	}

	static bool Send(string path, string message, object arg)
	{
		GameObject go = Driver.Find(path);
		if (go == null)
			return false;
		go.SendMessage(message, arg);
		return true;
	}

	static bool Disabled(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled)
			return true;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIButton b = t.GetComponent<UIButton>();
			if (b != null && !b.isEnabled)
				return true;
		}
		return false;
	}

	static void FindRoots(GameObject go, StringBuilder sb)
	{
		if (!go.activeSelf)
			return;
		if (go.GetComponent<UIRoot>() != null)
		{
			sb.Append("# ").Append(Path(go)).Append('\n');
			Draw(go, 0, sb);
			return;
		}
		foreach (Transform t in go.transform)
			FindRoots(t.gameObject, sb);
	}

	static void Draw(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeSelf)
			return;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null && panel.alpha < 0.001f)
			return;
		string indent = new string(' ', depth * 2);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			sb.Append(indent).Append('"').Append(label.text.Replace("\n", "\\n")).Append("\"\n");
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			sb.Append(indent).Append('[').Append(sprite.spriteName).Append("]\n");
		UISlider slider = go.GetComponent<UISlider>();
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (slider != null || bar != null)
			sb.Append(indent).Append('<').Append(Path(go)).Append("> = ").Append((bar != null ? bar.value : slider.sliderValue).ToString("0.##", CultureInfo.InvariantCulture)).Append('\n');
		else if (Clickable(go))
			sb.Append(indent).Append('<').Append(Path(go)).Append('>').Append(Disabled(go) ? " (disabled)\n" : "\n");
		foreach (Transform t in go.transform)
			Draw(t.gameObject, depth + 1, sb);
	}

	static bool Clickable(GameObject go)
	{
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
		{
			if (m is UIButton)
				return true;
			bool has;
			Type type = m.GetType();
			if (!clickable.TryGetValue(type, out has))
			{
				for (Type t = type; t != null && !has; t = t.BaseType)
					has = t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
				clickable[type] = has;
			}
			if (has)
				return true;
		}
		return false;
	}

	static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}
}
