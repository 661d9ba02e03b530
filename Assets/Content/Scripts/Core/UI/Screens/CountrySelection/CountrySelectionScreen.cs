/*
 * Lets the player pick a country from buttons built from the UI controller's country data.
 * Initialize subscribes to the change-country response and copies the countries into an array. It
 * then creates one CountryView per country on first use, fills names and flags, and binds each
 * button to its country id. Normally a click sends ChangeCountry to the server provider, and the
 * screen closes when the response arrives. In the UI controller's auto-work mode, a click writes
 * the id straight into PlayerInformation and closes at once. Close unsubscribes before handing
 * control back to the UI controller.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Assets.Content.Scripts.Core.UI.Common;


namespace Assets.Content.Scripts.Core.UI.Screens.CountrySelection
{
    public class CountrySelectionScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private CountryView _countryViewPrefab;
        [SerializeField] private Transform _contentParentTransform;

        private IServerProviderGameLogick _serverProviderGameLogick;
        private CountryView[] _countryViews;
        private CountrysList[] _countriesArray;

        private bool _isInitialized;
        /// <summary>
        /// Set when a selection is made, so further clicks are ignored until the server answers.
        /// </summary>
        private bool _requestIsSent;


        public void Initialize()
        {
            // In auto-work mode no server provider is fetched; every later use of it sits behind
            // the same check.
            if (!_uiController.IsAutoWork)
            {
                _serverProviderGameLogick = Singleton<ApplicationController>.Instance.ServerProvider;
            }

            SignRequestResponseEvents();

            InitializeCountriesArray();
            UpdateCountriesTable(_countriesArray);
            InitializeCountryButtons();
        }

        public void Close()
        {
            UnSignRequestResponseEvents();
            _uiController.CloseScreen();
        }

        private void OnCountrySelected(int countryId)
        { 
            if(_requestIsSent)
            {
                return;
            }

            _requestIsSent = true;

            if (!_uiController.IsAutoWork)
            {
                _serverProviderGameLogick.ChangeCountry(countryId);
            }
            else
            {
                _uiController.GetData.PlayerInformation.CountryId = countryId;

                Close();
            }
            
        }

        private void SignRequestResponseEvents()
        {
            if (!_uiController.IsAutoWork)
            {
                Singleton<EventsHolder>.Instance.ChangeCountryResponseEvent += HandleRequestResponse;
            }
        }

        private void UnSignRequestResponseEvents()
        {
            if(!_uiController.IsAutoWork)
            {
                Singleton<EventsHolder>.Instance.ChangeCountryResponseEvent -= HandleRequestResponse;
            }
        }

        /// <summary>
        /// Only a non-error status clears the pending flag and closes the screen; Error just logs.
        /// </summary>
        private void HandleRequestResponse(ServerProviderResponseStatus responseStatus)
        {
            if(responseStatus == ServerProviderResponseStatus.Error)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: cannot change country!", this.GetType().Name));

                return;
            }

            _requestIsSent = false;

            Close();
        }

        private void InitializeCountryButtons()
        {
            for(int i = 0; i < _countryViews.Length; i++)
            {
                // Copying the id into a local inside the loop gives each closure its own value.
                // Capturing i directly would make every button use the loop's final index.
                var tempId = _countriesArray[i].countryId;

                _countryViews[i].SelectButton.onClick.AddListener(delegate 
                {
                    this.OnCountrySelected(tempId);
                });
            }
        }

        private void UpdateCountriesTable(IList<CountrysList> countries)
        {
            // Views are created only on the first call. Later calls reuse them and only refresh
            // names and flags, so the country count must not grow beyond the first one.
            if (!_isInitialized)
            {
                InitializeCountriesTable(countries.Count);
            }

            InitializeCountryViews(countries);
        }

        private void InitializeCountriesTable(int numberOfCountries)
        {
            InitializeCountryViewsArray(numberOfCountries);
            InstantiateCountryViews(numberOfCountries);

            _isInitialized = true;
        }

        private void InitializeCountryViews(IList<CountrysList> countries)
        {
            for (int i = 0; i < countries.Count; i++)
            {
                _countryViews[i].NameHolder.text = countries[i].name;

                if(!_uiController.IsAutoWork)
                {
                   _countryViews[i].FlagHolder.sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetCountryFlag(countries[i].countryId);
                }
            }
        }

        private void InstantiateCountryViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _countryViews[i] = ObjectCreator<CountryView>.CreateObjectWithComponent(_countryViewPrefab, _contentParentTransform);
            }
        }

        private void InitializeCountryViewsArray(int length)
        {
            _countryViews = new CountryView[length];
        }
        
        private void InitializeCountriesArray()
        {
            _countriesArray = _uiController.GetData.CountrysList.ToArray();
        }
    }
}
