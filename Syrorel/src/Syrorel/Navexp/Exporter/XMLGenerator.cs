/*
 * Turns an ExportViewModel into an XML string. It writes a szamlak root with run-level summary
 * elements, then one szamla element per Szamla, each assembled from fejlec, szamlakibocsato, vevo,
 * item, nem_kotelezo and osszesites parts. Every builder gets the one XmlDocument passed down,
 * because a node has to be created by the document it is appended to. Elements are created without
 * a namespace, and the default namespace is added to the root by text replacement at the end.
 * GenerateXML also writes back blank start and end SzlaSzam values to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ExtensionMethods;
using Syrorel.Navexp.Baseclass;

namespace Syrorel.Navexp.Exporter
{
    public class XMLGenerator
    {
        /// <summary>
        /// Szamlak must be non-null; an empty list yields a root holding only the six summary
        /// elements. As a side effect, a blank StartSzlaSzam or EndSzlaSzam on evm is overwritten
        /// and stays so after the call.
        /// </summary>
        public static string GenerateXML(ExportViewModel evm)
        {
            // With no explicit start, the trimmed szamlaszam of the first Szamla is used; GetData
            // sorts these by teljdatum.
            if (string.IsNullOrWhiteSpace(evm.StartSzlaSzam) &&
                evm.Szamlak.FirstOrDefault() != null)
            {
                evm.StartSzlaSzam = evm.Szamlak.FirstOrDefault().Bizfej.szamlaszam?.Trim();
            }

            // The end works the same way, taken from the last Szamla. With a single Szamla, both
            // ends get the same value.
            if (string.IsNullOrWhiteSpace(evm.EndSzlaSzam) &&
                evm.Szamlak.LastOrDefault() != null)
            {
                evm.EndSzlaSzam = evm.Szamlak.LastOrDefault().Bizfej.szamlaszam?.Trim();
            }

            // The declaration is appended first so that it comes before the root element in
            // OuterXml.
            XmlDocument doc = new XmlDocument();
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(docNode);

            XmlNode szamlasNode = doc.CreateElement("szamlak");
            doc.AppendChild(szamlasNode);

            XmlElement exportDateNode = doc.CreateElement("export_datuma");
            exportDateNode.InnerText = evm.ExportDateTime.ToXML();
            szamlasNode.AppendChild(exportDateNode);

            XmlElement numberNode = doc.CreateElement("export_szla_db");
            // SzamlaDarabszam was set in the ExportViewModel constructor, so it equals
            // Szamlak.Count.
            numberNode.InnerText = evm.SzamlaDarabszam.ToString();
            szamlasNode.AppendChild(numberNode);

            XmlElement startDateNode = doc.CreateElement("kezdo_ido");
            startDateNode.InnerText = evm.StartDate.ToXML();
            szamlasNode.AppendChild(startDateNode);

            XmlElement endDateNode = doc.CreateElement("zaro_ido");
            endDateNode.InnerText = evm.EndDate.ToXML();
            szamlasNode.AppendChild(endDateNode);

            XmlElement ssSzamNode = doc.CreateElement("kezdo_szla_szam");
            // This can still be blank when the filter gave no start and Szamlak is empty.
            ssSzamNode.InnerText = evm.StartSzlaSzam;
            szamlasNode.AppendChild(ssSzamNode);

            XmlElement szsSzamNode = doc.CreateElement("zaro_szla_szam");
            szsSzamNode.InnerText = evm.EndSzlaSzam;
            szamlasNode.AppendChild(szsSzamNode);

            foreach (Szamla szamla in evm.Szamlak)
            {
                szamlasNode.AppendChild(CreateSzamla(doc, szamla, evm));
            }
            // The root has no namespace, so the default namespace attribute is added by replacing
            // the literal <szamlak> tag in the serialised text. Renaming the root or giving it
            // attributes would stop this match.
            return doc.OuterXml.Replace("<szamlak>", @"<szamlak xmlns=""http://schemas.nav.gov.hu/2013/szamla"">");
        }

        /// <summary>
        /// Builds one szamla. The appends fix the child order: fejlec, szamlakibocsato, vevo,
        /// items, nem_kotelezo, osszesites. szamlaszam must be non-null, or Trim throws.
        /// </summary>
        static XmlNode CreateSzamla(XmlDocument doc, Szamla szamla, ExportViewModel evm)
        {
            XmlElement szamlaNode = doc.CreateElement("szamla");

            XmlElement fejlecNode = doc.CreateElement("fejlec");
            XmlElement szlaszamNode = doc.CreateElement("szlasorszam");
            szlaszamNode.InnerText = szamla.Bizfej.szamlaszam.Trim();
            fejlecNode.AppendChild(szlaszamNode);

            XmlElement szlatipusNode = doc.CreateElement("szlatipus");
            // Every szamla gets the constant 1 here.
            szlatipusNode.InnerText = "1";
            fejlecNode.AppendChild(szlatipusNode);

            XmlElement szladatumNode = doc.CreateElement("szladatum");
            szladatumNode.InnerText = szamla.Bizfej.kelt.ToXML();
            fejlecNode.AppendChild(szladatumNode);

            XmlElement teljdatumNode = doc.CreateElement("teljdatum");
            teljdatumNode.InnerText = szamla.Bizfej.teljdatum.ToXML();
            fejlecNode.AppendChild(teljdatumNode);

            szamlaNode.AppendChild(fejlecNode);

            // The same KibocsatoInfo content is repeated inside every szamla.
            szamlaNode.AppendChild(Createkibocsato(doc,evm));
            szamlaNode.AppendChild(createVevo(doc, szamla.Bizfej));

            foreach (var item in CreateTetelek(doc, szamla))
            {
                szamlaNode.AppendChild(item);
            }

            szamlaNode.AppendChild(CreateNemKotelezoResz(doc,evm, szamla));
            szamlaNode.AppendChild(CreateOsszesito(doc, szamla));

            return szamlaNode;
        }

        /// <summary>
        /// adoszam, kerulet, hazszam, epulet, lepcsohaz, szint and ajto are added only when
        /// non-blank. nev, iranyitoszam, telepules, kozterulet_neve and kozterulet_jellege are
        /// always emitted, even when empty. PartnerNev must be non-null.
        /// </summary>
        static XmlNode createVevo(XmlDocument doc, bizonylat_fej bizfej)
        {
            XmlElement vevoNode = doc.CreateElement("vevo");

            if (!string.IsNullOrWhiteSpace(bizfej.adoszam))
            {
                // AppendChild returns the appended node, so its text is set after it is already in
                // the tree.
                var adoszamNode = vevoNode.AppendChild(doc.CreateElement("adoszam"));
                adoszamNode.InnerText = bizfej.adoszam?.Trim();
            }

            var nevNode = vevoNode.AppendChild(doc.CreateElement("nev"));
            nevNode.InnerText = bizfej.PartnerNev.Trim();

            XmlElement cimNode = doc.CreateElement("cim");

            XmlElement iranyitoszam = doc.CreateElement("iranyitoszam");
            // This is written even when blank; CheckAddress is what reports headers with such
            // gaps.
            iranyitoszam.InnerText = bizfej.irsz?.Trim();
            cimNode.AppendChild(iranyitoszam);

            XmlElement telepules = doc.CreateElement("telepules");
            telepules.InnerText = bizfej.telepules?.Trim();
            cimNode.AppendChild(telepules);

            if (!string.IsNullOrWhiteSpace(bizfej.kerulet))
            {
                XmlElement kerulet = doc.CreateElement("kerulet");
                kerulet.InnerText = bizfej.kerulet?.Trim();
                cimNode.AppendChild(kerulet);
            }

            XmlElement k_neve = doc.CreateElement("kozterulet_neve");
            k_neve.InnerText = bizfej.kozterulet_nev?.Trim();
            cimNode.AppendChild(k_neve);

            XmlElement k_jellege = doc.CreateElement("kozterulet_jellege");
            k_jellege.InnerText = bizfej.kozterulet_jellege?.Trim();
            cimNode.AppendChild(k_jellege);

            if (!string.IsNullOrWhiteSpace(bizfej.hazszam))
            {
                XmlElement hazszam = doc.CreateElement("hazszam");
                hazszam.InnerText = bizfej.hazszam?.Trim();
                cimNode.AppendChild(hazszam);
            }

            if (!string.IsNullOrWhiteSpace(bizfej.epulet))
            {
                XmlElement epulet = doc.CreateElement("epulet");
                epulet.InnerText = bizfej.epulet?.Trim();
                cimNode.AppendChild(epulet);
            }

            if (!string.IsNullOrWhiteSpace(bizfej.lepcsohaz))
            {
                XmlElement lepcsohaz = doc.CreateElement("lepcsohaz");
                lepcsohaz.InnerText = bizfej.lepcsohaz?.Trim();
                cimNode.AppendChild(lepcsohaz);
            }

            if (!string.IsNullOrWhiteSpace(bizfej.szint))
            {
                XmlElement szint = doc.CreateElement("szint");
                szint.InnerText = bizfej.szint?.Trim();
                cimNode.AppendChild(szint);
            }

            if (!string.IsNullOrWhiteSpace(bizfej.ajto))
            {
                XmlElement ajto = doc.CreateElement("ajto");
                ajto.InnerText = bizfej.ajto?.Trim();
                cimNode.AppendChild(ajto);
            }

            vevoNode.AppendChild(cimNode);
            return vevoNode;
        }

        /// <summary>
        /// Unlike createVevo, this emits every address element whether or not it has a value.
        /// adoszam and hazszam through ajto are written without trimming. KibocsatoInfo.nev must be
        /// non-null.
        /// </summary>
        static XmlNode Createkibocsato(XmlDocument doc, ExportViewModel evm)
        {
            XmlElement kibocsatoNode = doc.CreateElement("szamlakibocsato");
            XmlElement kibocsatoADOSZAM = doc.CreateElement("adoszam");
            kibocsatoADOSZAM.InnerText = evm.KibocsatoInfo.adoszam;
            XmlElement kibocsatoNEV = doc.CreateElement("nev");
            kibocsatoNEV.InnerText = evm.KibocsatoInfo.nev.Trim();
            kibocsatoNode.AppendChild(kibocsatoADOSZAM);
            kibocsatoNode.AppendChild(kibocsatoNEV);

            XmlElement kCimNode = doc.CreateElement("cim");

            XmlElement k_irsz = doc.CreateElement("iranyitoszam");
            k_irsz.InnerText = evm.KibocsatoInfo.cim_irsz?.Trim();
            kCimNode.AppendChild(k_irsz);

            XmlElement k_telep = doc.CreateElement("telepules");
            k_telep.InnerText = evm.KibocsatoInfo.cim_telepules?.Trim();
            kCimNode.AppendChild(k_telep);

            XmlElement k_kerulet = doc.CreateElement("kerulet");
            k_kerulet.InnerText = evm.KibocsatoInfo.cim_kerulet?.Trim();
            kCimNode.AppendChild(k_kerulet);

            XmlElement k_kozNeve = doc.CreateElement("kozterulet_neve");
            k_kozNeve.InnerText = evm.KibocsatoInfo.cim_kozterulet_neve?.Trim();
            kCimNode.AppendChild(k_kozNeve);

            XmlElement k_kozJellege = doc.CreateElement("kozterulet_jellege");
            k_kozJellege.InnerText = evm.KibocsatoInfo.cim_kozterulet_jellege?.Trim();
            kCimNode.AppendChild(k_kozJellege);

            XmlElement k_hazszam = doc.CreateElement("hazszam");
            k_hazszam.InnerText = evm.KibocsatoInfo.cim_hazszam;
            kCimNode.AppendChild(k_hazszam);

            XmlElement k_epulet = doc.CreateElement("epulet");
            k_epulet.InnerText = evm.KibocsatoInfo.cim_epulet;
            kCimNode.AppendChild(k_epulet);

            XmlElement k_lepcs = doc.CreateElement("lepcsohaz");
            k_lepcs.InnerText = evm.KibocsatoInfo.cim_lepcsohaz;
            kCimNode.AppendChild(k_lepcs);

            XmlElement k_szint = doc.CreateElement("szint");
            k_szint.InnerText = evm.KibocsatoInfo.cim_szint;
            kCimNode.AppendChild(k_szint);

            XmlElement k_ajto = doc.CreateElement("ajto");
            k_ajto.InnerText = evm.KibocsatoInfo.cim_ajto;
            kCimNode.AppendChild(k_ajto);

            kibocsatoNode.AppendChild(kCimNode);
            return kibocsatoNode;
        }

        /// <summary>
        /// Builds a termek_szolgaltatas_tetelek element for each item whose bizfej_id matches the
        /// header, with children in the order termeknev, menny, mertekegys, nettoar, nettoegysar,
        /// adokulcs, adoertek, bruttoar. cikknev must be non-null.
        /// </summary>
        static List<XmlNode> CreateTetelek(XmlDocument doc, Szamla szla)
        {
            List<XmlNode> nodelist=new List<XmlNode>();
            foreach (var xt in szla.Biztet.Where(x=>x.bizfej_id==szla.Bizfej.bizonylat_id))
            {
                XmlElement myNode = doc.CreateElement("termek_szolgaltatas_tetelek");
                XmlElement termeknev = doc.CreateElement("termeknev");
                termeknev.InnerText = xt.cikknev.Trim();

                myNode.AppendChild(termeknev);
                nodelist.Add(myNode);

                XmlElement mennyiseg = doc.CreateElement("menny");
                mennyiseg.InnerText = xt.mennyiseg.ToXML();
                myNode.AppendChild(mennyiseg);
                nodelist.Add(myNode);

                XmlElement mertekegyseg = doc.CreateElement("mertekegys");
                mertekegyseg.InnerText = xt.megyseg?.Trim();
                myNode.AppendChild(mertekegyseg);
                nodelist.Add(myNode);

                XmlElement netto = doc.CreateElement("nettoar");
                netto.InnerText = xt.nettoertek.ToXML();
                myNode.AppendChild(netto);
                nodelist.Add(myNode);

                XmlElement nettoegysar = doc.CreateElement("nettoegysar");
                nettoegysar.InnerText = xt.egysegar.ToXML();
                myNode.AppendChild(nettoegysar);
                nodelist.Add(myNode);

                XmlElement adokulcs = doc.CreateElement("adokulcs");
                adokulcs.InnerText = xt.afakulcs.ToXML();
                myNode.AppendChild(adokulcs);
                nodelist.Add(myNode);

                XmlElement adoertek = doc.CreateElement("adoertek");
                adoertek.InnerText = xt.afatartalom.ToXML();
                myNode.AppendChild(adoertek);
                nodelist.Add(myNode);

                XmlElement brutto = doc.CreateElement("bruttoar");
                brutto.InnerText = xt.bruttoertek.ToXML();
                myNode.AppendChild(brutto);
                nodelist.Add(myNode);

            }
            return nodelist;
        }

        /// <summary>
        /// Writes one afarovat per AfaInfo entry of the szamla, then a vegosszeg holding the four
        /// totals from OsszesitoInfo.
        /// </summary>
        static XmlNode CreateOsszesito(XmlDocument doc, Szamla szla)
        {
            XmlNode node = doc.CreateElement("osszesites");

            // Bontások képzése
            foreach (var Bont in szla.OsszesitoInfo.AfaInfo)
            {
                XmlElement afarovat = doc.CreateElement("afarovat");

                XmlElement netto = doc.CreateElement("nettoar");
                netto.InnerText = Bont.nettoar.ToXML();

                XmlElement adokulcs = doc.CreateElement("adokulcs");
                adokulcs.InnerText = Bont.adokulcs.ToXML();

                XmlElement ado = doc.CreateElement("adoertek");
                ado.InnerText = Bont.adoertek.ToXML();

                XmlElement brutto = doc.CreateElement("bruttoar");
                brutto.InnerText = Bont.bruttoar.ToXML();

                // The append order sets the child order as nettoar, adokulcs, adoertek, bruttoar;
                // the order in which they were created does not matter.
                afarovat.AppendChild(netto);
                afarovat.AppendChild(adokulcs);
                afarovat.AppendChild(ado);
                afarovat.AppendChild(brutto);

                node.AppendChild(afarovat);
            }

            // Végösszegek
            XmlElement sum = doc.CreateElement("vegosszeg");

            XmlElement nettoSum = doc.CreateElement("nettoarossz");
            nettoSum.InnerText = szla.OsszesitoInfo.nettoarossz.ToXML();
            XmlElement adoSum = doc.CreateElement("afaertekossz");
            adoSum.InnerText = szla.OsszesitoInfo.afaertekossz.ToXML();
            XmlElement bruttosum = doc.CreateElement("bruttoarossz");
            bruttosum.InnerText = szla.OsszesitoInfo.bruttoarossz.ToXML();
            XmlElement afatartalom = doc.CreateElement("afa_tartalom");
            afatartalom.InnerText = szla.OsszesitoInfo.afa_tartalom.ToXML();

            sum.AppendChild(nettoSum);
            sum.AppendChild(adoSum);
            sum.AppendChild(bruttosum);
            sum.AppendChild(afatartalom);

            node.AppendChild(sum);

            return node;
        }

        /// <summary>
        /// fiz_hatarido is always written from the header's fizhat. penznem is added only when
        /// KibocsatoInfo.penznem is non-empty, and penznem must not be null.
        /// </summary>
        static XmlNode CreateNemKotelezoResz(XmlDocument doc, ExportViewModel evm, Szamla szla)
        {
            XmlNode NemKotelezo = doc.CreateElement("nem_kotelezo");
            XmlElement ftdatum = doc.CreateElement("fiz_hatarido");
            ftdatum.InnerText = szla.Bizfej.fizhat.ToXML();
            NemKotelezo.AppendChild(ftdatum);

            XmlElement penznem = doc.CreateElement("penznem");
            // Length is checked before trimming. A value of two spaces has Length 2, so it still
            // produces a penznem element, but with empty text.
            if (evm.KibocsatoInfo.penznem.Length > 0)
            {
                penznem.InnerText = evm.KibocsatoInfo.penznem.Trim();
                NemKotelezo.AppendChild(penznem);
            }

            return NemKotelezo;
        }
    }

}
