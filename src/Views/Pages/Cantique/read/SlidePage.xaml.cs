using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;

namespace MINOVO.Views.Pages.Cantique.read;

public partial class SlidePage : Popup
{
	private List<string> slides = new List<string>();
	private string refrain;
	private int currentSlideIndex = 0;

	public SlidePage(string fullLyrics)
	{
		InitializeComponent();
		PrepareSlides(fullLyrics);
		ShowSlide(0);
	}

	private void PrepareSlides(string fullLyrics)
	{
		// Initialisation
		slides.Clear();
		refrain = null;
		currentSlideIndex = 0;

		// Découpe du texte par ligne
		var lines = fullLyrics.Split('\n');
		var currentSlide = new StringBuilder();

		// Regex pour reconnaître les titres de section ou refrains
		var sectionRegex = new Regex(@"^\d+[\.\s]");
		// The \b makes "ch" and "choeur" markers match but not words like "chant".
		var refrainRegex = new Regex(@"^\(?(ch|choeur)\b\)?", RegexOptions.IgnoreCase);

		foreach (var lineRaw in lines)
		{
			// Trimming first also strips the '\r' left by CRLF text and lets indented verse
			// numbers and chorus markers match.
			var line = lineRaw.Trim();

			// Nouveau couplet détecté (ex: "1.", "2.", etc.)
			if (sectionRegex.IsMatch(line) && currentSlide.Length > 0)
			{
				slides.Add(currentSlide.ToString().Trim());
				currentSlide.Clear();
			}

			// Ligne "ch" ou "(ch)" — devient le refrain
			if (refrainRegex.IsMatch(line))
			{
				if (currentSlide.Length > 0)
				{
					// Only the text gathered since the last verse break becomes the refrain, shown as
					// a slide of its own; a later marker overwrites an earlier one.
					refrain = currentSlide.ToString().Trim();
					slides.Add(refrain);
					currentSlide.Clear();
				}
				continue; // Ne pas ajouter "ch" comme contenu brut
			}

			// Ajout de la ligne au couplet courant
			currentSlide.AppendLine(line);
		}

		// Dernière slide éventuelle
		if (currentSlide.Length > 0)
		{
			slides.Add(currentSlide.ToString().Trim());
		}
	}

	private void ShowSlide(int index)
	{
		// With no slides, ShowSlide(0) from the constructor leaves the label empty instead of
		// throwing.
		if (index >= 0 && index < slides.Count)
			DiapoText.Text = slides[index];
	}

	private void OnNextSlideClicked(object sender, EventArgs e)
	{
		// With zero slides, Count - 1 is -1, so the index never advances.
		if (currentSlideIndex < slides.Count - 1)
		{
			currentSlideIndex++;
			ShowSlide(currentSlideIndex);
		}
	}

	private void OnPrevSlideClicked(object sender, EventArgs e)
	{
		if (currentSlideIndex > 0)
		{
			currentSlideIndex--;
			ShowSlide(currentSlideIndex);
		}
	}

	private void OnCloseClicked(object sender, EventArgs e)
	{
		Close();
	}
}
