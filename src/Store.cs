/*
 * A string-to-string dictionary that round-trips through a flat text form, with ~_~ between a name
 * and its value and ~~~ between pairs. GetString and FillFromString convert on the server through
 * AdvancedCollection. JS supplies a browser-side Store that reads and writes the same format in a
 * hidden input, so values can pass between page and server.
 */
using System;
using System.Collections.Generic;
using Subgurim.Helpers;
using System.Collections.Specialized;

namespace Subgurim.Controles {
    public class Store : Dictionary<string, string>
    {
        public string OriginalSource {
            get { return originalSource; }
            set { originalSource = value; }
        }
        string originalSource = string.Empty;

        public Store() { }

        public Store(string originalSource)
        {
            OriginalSource = originalSource;
            FillFromString(originalSource);
        }

        internal string GetString() {
            AdvancedCollection tempCollection = new AdvancedCollection();
                tempCollection.NameValueSeparator = "~_~";
                tempCollection.NameValuesSeparator = "~~~";

                foreach (KeyValuePair<string,string> pair in this)
                {
                    tempCollection.Add(pair.Key, pair.Value);
                }

                // Trim('?') strips question marks from both ends of AdvancedCollection's output.
                return tempCollection.ToString().Trim('?');
        }

        /// <summary>
        /// Keys already in the store make Add throw, so this works on an empty store or one without
        /// the incoming keys.
        /// </summary>
        internal void FillFromString(string stringStore) {
            OriginalSource = stringStore;

            AdvancedCollection tempCollection  = new AdvancedCollection();
            tempCollection.NameValueSeparator = "~_~";
            tempCollection.NameValuesSeparator = "~~~";
            tempCollection.FillFromString(stringStore);

            NameValueCollection nvCol = tempCollection.NameValueCollection;

            for (int i = 0; i < nvCol.Count; i++) {
                Add(nvCol.GetKey(i), nvCol[i]);
            }
        }

        /// <summary>
        /// Client twin of this class. Remove stores an empty value, and GetString skips empty keys
        /// and values, so the pair disappears on the next save. GetString drops the trailing ~~~,
        /// so {a:'1', b:'2'} yields a~_~1~~~b~_~2. FillFromHidden splits on ~~~ and then on ~_~,
        /// keeping only pairs where both parts are non-empty. Without an id, the constructor
        /// returns before any setup.
        /// </summary>
        public static string JS()
        {
            return @"
    function Store(id)
    {
        if (!id) return;
        
        this.nameValueSeparator = '~_~';
        this.nameValuesSeparator = '~~~';

        this.id = id;
        this.s = {};   
             
        this.hidden = document.getElementById(this.id);
        
        this.FillFromHidden();
    }
    
    Store.prototype.Get = function(key) { return this.s[key]; } ;
    
    Store.prototype.Set = function (key, value) { this.s[key] = value; this.SaveHidden(); } ;

    Store.prototype.Remove = function (key) { this.s[key] = ''; this.SaveHidden(); } ;
    
    Store.prototype.SaveHidden = function ()
        {
            this.hidden.value = this.GetString();
        } ;

    Store.prototype.GetString = function ()
        {
            var hiddenValue = '';
            for (key in this.s)
            {                
                var value = this.s[key];               
             
                if (key && value && (key != '') && (value != ''))
                    hiddenValue += key + this.nameValueSeparator + value + this.nameValuesSeparator;
            }
            hiddenValue = hiddenValue.substring(0, hiddenValue.length - this.nameValuesSeparator.length);

            return hiddenValue;
        } ;
        
    Store.prototype.FillFromHidden = function ()
        {
            var keyValueArray = this.hidden.value.split(this.nameValuesSeparator);
            for (var i=0; i<keyValueArray.length; i++)
            {
                var keyValue = keyValueArray[i].split(this.nameValueSeparator);

                var key = keyValue[0];
                var value = keyValue[1];

                if (key && value && (key != '') && (value != ''))
                    this.s[key] = value;       
            }
        } ;";
        }

        /// <summary>
        /// Adds only the keys missing here, so on a clash this store's existing value wins.
        /// </summary>
        internal void Merge(Store store) {
            foreach (KeyValuePair<string,string> store_pair in store) {
                if (! ContainsKey(store_pair.Key)) Add(store_pair.Key, store_pair.Value);
            }
        }


    }
}
