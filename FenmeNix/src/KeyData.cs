/*
 * Holds a serializable licence record of buyer details, a request code and 5120 random characters,
 * printable as a Hungarian-labelled summary.
 */
using System;

namespace FenmeNix {
    [Serializable()]
    public class KeyData {
        public String userName, email, comment, preKey, randomData;
        public DateTime purchaseDate;

        public KeyData() {
            userName = "";
            email = "";
            purchaseDate = DateTime.Now;
            comment = "";
            preKey = "";
            randomData = "";

            System.Random r = new System.Random();
            // Each pass adds two characters, so the length stops at exactly 5120; exclusive upper
            // bounds give 'A'..'y' then '0'..'8'.
            while (randomData.Length < 5120) {
                randomData += (char)r.Next('A', 'z');
                randomData += (char)r.Next('0', '9');
            }
        }

        /// <summary>
        /// Shows only the first 50 random characters, so randomData must hold at least 50.
        /// </summary>
        override public string ToString() {
            return String.Format("Licenc tulajdonos: {0}\nE-Mail: {1}\nMegjegyzés: {2}\nVásárlás dátuma: {3}\nIgénylő kód: {4}\nVéletlen adat: {5} ...", userName, email, comment, purchaseDate, preKey, randomData.Substring(0, 50));
        }
    }
}
