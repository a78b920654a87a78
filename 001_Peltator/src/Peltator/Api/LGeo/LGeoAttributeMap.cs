using System.Collections.Generic;
using System;
using System.Collections;

namespace Peltator.Api.LGeo {
    /// <summary>
    /// An ordered list of attributes, not a dictionary: duplicate keys are kept, and enumeration
    /// yields them in insertion order.
    /// </summary>
    public class LGeoAttributeMap : IEnumerable {
        /// <summary>
        /// CaseLess is only stored; Remove compares keys with ordinal ==, so it is case-sensitive
        /// whatever this flag says.
        /// </summary>
        private bool m_IsCaseless;         // enables/disables case insensitivity
        private List<LGeoAttribute> m_Attributes = new List<LGeoAttribute>();           // internal list

        /// <summary>
        /// Konstruktor. Erzeugt ein neues Objekt der Klasse
        /// </summary>
        public LGeoAttributeMap() { m_IsCaseless = false; }

        /// <summary>
        /// Konstruktor. Erzeugt ein neues Objekt der Klasse und fügt dann ein Array
        /// aus Attributen
        /// </summary>
        /// <param name="attributes">Array aus Attributen</param>
        public LGeoAttributeMap(LGeoAttribute[] attributes) : this() { this.AddRange(attributes); }

        /// <summary>
        /// Konstruktor. Erzeugt ein neues Objekt der Klasse und fügt eine Liste
        /// aus Attributen
        /// </summary>
        /// <param name="list">Liste aus Attributen</param>
        public LGeoAttributeMap(List<LGeoAttribute> list) : this() { this.AddRange(list); }

        /// <summary>
        /// Konstruktor. Erzeugt ein neues Objekt der Klasse und fügt dann die
        /// Attibuure aus dem Attributobjekt
        /// </summary>
        /// <param name="attributes">Attributobjekt</param>
        public LGeoAttributeMap(LGeoAttributeMap attributes) : this() { this.AddRange(attributes); }

        /// <summary>
        /// Fügt eine Ansammlung von Attributen dem Array hinzu
        /// </summary>
        /// <param name="array">Array aus Attributen</param>
        public void AddRange(LGeoAttribute[] array) { m_Attributes.AddRange(array); }

        /// <summary>
        /// Fügt eine Ansammlung von Attributen der Liste hinzu
        /// </summary>
        /// <param name="list">Liste aus Attributen</param>
        public void AddRange(List<LGeoAttribute> list) { m_Attributes.AddRange(list); }

        /// <summary>
        /// Fügt die Attribute aus dem übergeben Attributobjekt hinzu
        /// </summary>
        /// <param name="map">Attributobjekt</param>
        public void AddRange(LGeoAttributeMap map) {
            // The attribute objects are shared with the source map, not copied, so a change to one
            // attribute is seen through both maps. The loop walks a copy of the source's list, so a
            // map given itself adds each of its attributes once.
            foreach (LGeoAttribute attribute in map.m_Attributes.ToArray()) {
                m_Attributes.Add(attribute);
            }
        }

        /// <summary>
        /// Fügt ein Attribut hinzu
        /// </summary>
        /// <param name="attr">Attribut</param>
        public void Add(ref LGeoAttribute attr) { m_Attributes.Add(attr); }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="value">Wert des Attributs</param>
        public void Add(string key, string value) {
            m_Attributes.Add(new LGeoAttribute(key, value));
        }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="value">Wert des Attributs</param>
        public void Add(string key, double value) {
            m_Attributes.Add(new LGeoAttribute(key, value));
        }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="value">Wert des Attributs</param>
        public void Add(string key, int value) {
            m_Attributes.Add(new LGeoAttribute(key, value));
        }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="value">Wert des Attributs</param>
        public void Add(string key, long value) {
            m_Attributes.Add(new LGeoAttribute(key, value));
        }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="value">Wert des Attributs</param>
        public void Add(string key, bool value) {
            m_Attributes.Add(new LGeoAttribute(key, value));
        }

        /// <summary>
        /// Fügt einen Attribut hinzu
        /// </summary>
        /// <param name="key">Schlüssel des Attributs</param>
        /// <param name="datetime">Wert des Attributs</param>
        public void Add(string key, LGeoDateTime datetime) {
            m_Attributes.Add(new LGeoAttribute(key, datetime));
        }

        /// <summary>
        /// Löscht alle Attribute
        /// </summary>
        public void Clear() { m_Attributes.Clear(); }

        /// <summary>
        /// Löscht das Attribut an der Stelle index
        /// </summary>
        /// <param name="index">Index des zu löschenden Attribut</param>
        public void RemoveAt(uint index) { m_Attributes.RemoveAt((int) index); }

        /// <summary>
        /// Löscht das Attribut mit dem Schlüssel key
        /// </summary>
        /// <param name="key">Schlüssel des zu löschenden Attribut</param>
        public void Remove(string key) {
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked; every attribute with a matching key is removed, and an unknown key removes
            // nothing.
            for (int i = m_Attributes.Count - 1; i >= 0; i--) {
                if (m_Attributes[i].Key == key) {
                    m_Attributes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gibt die Anzahl der aufbewahrten Attribute zurück
        /// </summary>
        public int Count { get { return m_Attributes.Count; } }

        /// <summary>
        /// Prüft, ob die Groß-/Kleinschreibung der Schlüssel berücksichtigt wird
        /// </summary>
        public bool CaseLess {
            get { return m_IsCaseless; }
            set { m_IsCaseless = value; }
        }

        /// <summary>
        /// Gibt den Enumerator zurück, dem der Zugriff auf die Liste der Attribute erlaubt
        /// </summary>
        /// <returns>Enumerationsklasse</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            // The enumerator reads Count on every step, so adding or removing during a foreach
            // does not throw as it would with List's own enumerator, but items may be skipped or
            // seen twice.
            for (int i = 0; i < m_Attributes.Count; i++) {
                yield return m_Attributes[i];
            }
        }

    }
}
