namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response 
{
	using System;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// Xml node class result.
	/// </summary>
	/// <remarks>
	/// This class code could be changed. Base class ($<see cref="Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response.ResultBase"/>) is generated from XML schema ($<c>GaldeVel/receivePaymentResult/response/result.xsd</c>). 
	/// </remarks>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="result">
			<xs:complexType>
				<xs:sequence maxOccurs="unbounded">
					<xs:element name="payment">
						<xs:complexType>
							<xs:attribute name="seq-no" type="text-lt16"/>
						</xs:complexType>
					</xs:element>
				</xs:sequence>
			</xs:complexType>
		</xs:element>
	</xs:schema>
	*/
	#endregion
	#region Schema Document Properties
	/*
	Target Namespace: 
	The target namespace is different from .Net default namespace "Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response".
	Element Binding:  result
	Version: 1.0
	*/
	#endregion
	[Serializable]
	public class Result : ResultBase
	{
		#region Constructors
		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		public Result() 
		{
		}

		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		public Result(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Create a new instance for class Result.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		/// <param name="parent">Parent node of this node.</param>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}
