/*
 * Renders a keyword tree and re-renders it whenever the bound IKeywordFilterItemsData raises
 * HasChanged or SelectedChanged.
 */
using Renmevik.ViewModel.KeywordFilter;
using System;
using Microsoft.AspNetCore.Components;


namespace Renmevik.KeywordFilterLibrary;

public partial class KeywordTreeList : IDisposable
{
	[Inject]
	private ILocalizer? Loc { get; set; }

	IKeywordFilterItemsData? m_data;

	[Parameter]
	public IKeywordFilterItemsData? Keywords
	{
		get { return m_data; }
		// Moves the HasChanged handler from the old object to the new one, and renders only when
		// the reference actually changes.
		set
		{
			var oldvalue = m_data;

			if (m_data is not null)
				m_data.HasChanged -= VMHasChanged;

			m_data = value;

			if (m_data is not null)
				m_data.HasChanged += VMHasChanged;


			if (oldvalue != m_data)
			{
				VMHasChanged();
			}
		}
	}

	protected override void OnInitialized()
	{
		Keywords!.SelectedChanged += VMHasChanged;
	}

	


	/// <summary>
	/// Detaches both handlers, so the data object no longer holds a reference to this component.
	/// </summary>
	public void Dispose()
	{
		if (m_data is not null)
			m_data.HasChanged -= VMHasChanged;

		Keywords!.SelectedChanged -= VMHasChanged;

		GC.SuppressFinalize(this);
	}


	void VMHasChanged()
	{
		StateHasChanged();
	}

	void OnDataSelected()
	{
		m_data!.HasChanged += () => { };
		VMHasChanged();
	}
}
